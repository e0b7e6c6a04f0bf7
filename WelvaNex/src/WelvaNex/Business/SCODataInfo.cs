/*
 * Holds one unit row, and nothing else: TinyLMSSCODataImport.GetCourseData fills one per
 * course.xml item and passes it to SCODataController.Add. CBO can also fill it from a data reader,
 * because each writable property takes the column of the same name. RunTimePlayer reads Title,
 * Identifier, Launch, ParameterString and TheLevel to build its table of contents and to pick the
 * unit it opens first.
 */
namespace WelvaNex.Business
{
    /// <summary>
    /// SCO (unit) data entity class: one unit of a course, in its sequence and level.
    /// </summary>
    public class SCODataInfo
    {
        private int _sCOID;
        private int _courseID;
        private string _identifier;
        private string _type;
        private string _title;
        private string _launch;
        private string _parameterString;
        private string _dataFromLMS;
        private string _prerequisites;
        private string _masteryScore;
        private string _maxTimeAllowed;
        private string _timeLimitAction;
        private int _sequence;
        private int _theLevel;

        public int SCOID { get { return _sCOID; } set { _sCOID = value; } }
        public int CourseID { get { return _courseID; } set { _courseID = value; } }
        public string Identifier { get { return _identifier; } set { _identifier = value; } }
        public string Type { get { return _type; } set { _type = value; } }
        public string Title { get { return _title; } set { _title = value; } }
        /// <summary>
        /// Empty for an item that opens nothing. The player links only units whose Launch is not
        /// empty and builds the link as CoursePath + Launch + ParameterString.
        /// </summary>
        public string Launch { get { return _launch; } set { _launch = value; } }
        public string ParameterString { get { return _parameterString; } set { _parameterString = value; } }
        public string DataFromLMS { get { return _dataFromLMS; } set { _dataFromLMS = value; } }
        public string Prerequisites { get { return _prerequisites; } set { _prerequisites = value; } }
        public string MasteryScore { get { return _masteryScore; } set { _masteryScore = value; } }
        public string MaxTimeAllowed { get { return _maxTimeAllowed; } set { _maxTimeAllowed = value; } }
        public string TimeLimitAction { get { return _timeLimitAction; } set { _timeLimitAction = value; } }
        /// <summary>
        /// Counts up from 1 in the document order of course.xml, so the third item gets 3.
        /// </summary>
        public int Sequence { get { return _sequence; } set { _sequence = value; } }
        /// <summary>
        /// This is the item's depth, 1 for a top item. The player indents by (TheLevel - 1) * 16
        /// px, so depth 3 gives 32px.
        /// </summary>
        public int TheLevel { get { return _theLevel; } set { _theLevel = value; } }
    }
}
