/*
 * Carries one learner record with every value but the two integer keys kept as a string, so values
 * pass through without any parsing. The implicit parameterless constructor and the public
 * read/write properties are what XmlSerializer and CBO.CreateObject both need to build it.
 */
namespace WelvaNex.Business
{
    /// <summary>
    /// A learner's SCORM 1.2 record for one unit in one learning event. A web method returns it,
    /// so it serialises to XML.
    /// </summary>
    public class UserSCODataInfo
    {
        private int _sCOID;
        private int _eventID;
        private string _identifier;
        private string _lessonStatus;
        private string _lessonLocation;
        private string _sCOExit;
        private string _sCOEntry;
        private string _rawScore;
        private string _suspendData;
        private string _totalTime;
        private string _credit;

        public int SCOID { get { return _sCOID; } set { _sCOID = value; } }
        public int EventID { get { return _eventID; } set { _eventID = value; } }
        public string Identifier { get { return _identifier; } set { _identifier = value; } }
        public string LessonStatus { get { return _lessonStatus; } set { _lessonStatus = value; } }
        public string LessonLocation { get { return _lessonLocation; } set { _lessonLocation = value; } }
        public string SCOExit { get { return _sCOExit; } set { _sCOExit = value; } }
        public string SCOEntry { get { return _sCOEntry; } set { _sCOEntry = value; } }
        /// <summary>
        /// Because this is a string, an empty score stays distinct from 0.
        /// </summary>
        public string RawScore { get { return _rawScore; } set { _rawScore = value; } }
        public string SuspendData { get { return _suspendData; } set { _suspendData = value; } }
        public string TotalTime { get { return _totalTime; } set { _totalTime = value; } }
        public string Credit { get { return _credit; } set { _credit = value; } }
    }
}
