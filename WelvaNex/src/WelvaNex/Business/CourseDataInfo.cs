/*
 * Holds one course's settings in CourseDataInfo and moves them to and from the data layer through
 * static calls on CourseDataController. Reads pass a WelvaNex.DAL.SqlDataProvider result to CBO
 * together with typeof(CourseDataInfo), and CBO returns either one object or an ArrayList of them.
 * Writes go the other way: the controller unpacks properties into arguments for SqlDataProvider.
 * Only some properties take part in those writes. No state is kept between calls, so the methods
 * can be used in any order.
 */
using System.Collections;

namespace WelvaNex.Business
{
    /// <summary>
    /// Course Data entity class.
    /// </summary>
    public class CourseDataInfo
    {
        /// <summary>
        /// Leaves every field at its default: 0 for the ints, null for the strings and false for
        /// the flags.
        /// </summary>
        public CourseDataInfo()
        {
        }

        /// <summary>
        /// Sets eleven properties through their setters. IsRegistered is not a parameter, so it
        /// stays false until something assigns it.
        /// </summary>
        public CourseDataInfo(int courseID, string courseTitle, bool active, string coursePath, string cAMData, string orgStructure, bool autoSequencing, int contentWidth, int contentHeight, int tOCWidth, bool tOCAlways)
        {
            this.CourseID = courseID;
            this.CourseTitle = courseTitle;
            this.Active = active;
            this.CoursePath = coursePath;
            this.CAMData = cAMData;
            this.OrgStructure = orgStructure;
            this.AutoSequencing = autoSequencing;
            this.ContentWidth = contentWidth;
            this.ContentHeight = contentHeight;
            this.TOCWidth = tOCWidth;
            this.TOCAlways = tOCAlways;
        }

        #region Private Variables
        private int _courseID;
        private string _courseTitle;
        private bool _active;
        private string _coursePath;
        private string _cAMData;
        private string _orgStructure;
        private bool _autoSequencing;
        private int _contentWidth;
        private int _contentHeight;
        private int _tOCWidth;
        private bool _tOCAlways;
        /// <summary>
        /// Neither constructor sets this field, and neither Add nor Update in the controller sends
        /// it. It only changes when IsRegistered is assigned.
        /// </summary>
        private bool _isregistered;
        #endregion

        #region Properties

        public int CourseID
        {
            get { return _courseID; }
            set
            {
                _courseID = value;
            }
        }

        public string CourseTitle
        {
            get { return _courseTitle; }
            set
            {
                _courseTitle = value;
            }
        }

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
            }
        }

        public string CoursePath
        {
            get { return _coursePath; }
            set
            {
                _coursePath = value;
            }
        }

        public string CAMData
        {
            get { return _cAMData; }
            set
            {
                _cAMData = value;
            }
        }

        public string OrgStructure
        {
            get { return _orgStructure; }
            set
            {
                _orgStructure = value;
            }
        }

        public bool AutoSequencing
        {
            get { return _autoSequencing; }
            set
            {
                _autoSequencing = value;
            }
        }

        public int ContentWidth
        {
            get { return _contentWidth; }
            set
            {
                _contentWidth = value;
            }
        }

        public int ContentHeight
        {
            get { return _contentHeight; }
            set
            {
                _contentHeight = value;
            }
        }

        public int TOCWidth
        {
            get { return _tOCWidth; }
            set
            {
                _tOCWidth = value;
            }
        }

        public bool TOCAlways
        {
            get { return _tOCAlways; }
            set
            {
                _tOCAlways = value;
            }
        }

        /// <summary>
        /// A plain flag with no logic behind it. Reading it returns whatever was last assigned, or
        /// false if nothing was.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                return _isregistered;
            }
            set
            {
                _isregistered = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Course Data controller class.
    /// </summary>
    public class CourseDataController
    {

        /// <summary>
        /// Creates a new Data Controller for Course Data.
        /// </summary>
        public CourseDataController()
        {
        }

        /// <summary>
        /// Get a single course.
        /// </summary>
        /// <param name="courseID">CourseID for the course.</param>
        /// <returns>CourseDataInfo object.</returns>
        public static CourseDataInfo Get(int courseID)
        {
            // Hands the provider's result for courseID to CBO.FillObject and casts the returned
            // object to CourseDataInfo.
            return (CourseDataInfo)CBO.FillObject(WelvaNex.DAL.SqlDataProvider.GetCourseData(courseID), typeof(CourseDataInfo));
        }
        /// <summary>
        /// List all Course Data.
        /// </summary>
        /// <returns>ArrayList object</returns>
        public static ArrayList List()
        {
            // The ArrayList is untyped, so callers must cast each element to CourseDataInfo
            // themselves.
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.ListCourseData(), typeof(CourseDataInfo));
        }

        public static ArrayList ListAvailable(int userID)
        {
            // Filtering by userID happens inside the provider call. This method only maps the rows
            // it returns into CourseDataInfo objects.
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.ListCoursesAvailable(userID), typeof(CourseDataInfo));
        }
        /// <summary>
        /// This will add a course.
        /// </summary>
        /// <returns>Identifier of the new course.</returns>
        public static int Add(string CourseTitle, bool Active, string CoursePath, string CAMData)
        {
            // Sends only the title, active flag, path and CAMData. OrgStructure, the sizing
            // fields, AutoSequencing and TOCAlways get no value from this call. The int that comes
            // back is whatever AddCourseData returns, which the summary describes as the new
            // course's identifier.
            return WelvaNex.DAL.SqlDataProvider.AddCourseData(CourseTitle, Active, CoursePath, CAMData);

        }

        /// <summary>
        /// This will update a course.
        /// </summary>
        /// <param name="objCourseData">CourseDataInfo object.</param>
        public static void Update(CourseDataInfo objCourseData)
        {

            // Uses CourseID to pick the row and passes the same four fields that Add sends.
            // Changes made on objCourseData to OrgStructure, AutoSequencing, ContentWidth,
            // ContentHeight, TOCWidth, TOCAlways or IsRegistered are not passed on. Because
            // objCourseData's properties are read directly, the argument must not be null.
            WelvaNex.DAL.SqlDataProvider.UpdateCourseData(objCourseData.CourseID, objCourseData.CourseTitle, objCourseData.Active, objCourseData.CoursePath, objCourseData.CAMData);


        }

        /// <summary>
        /// Delete a course from the database.
        /// </summary>
        /// <param name="courseID">CourseID for the course.</param>
        public void Delete(int courseID)
        {
            // Unlike the other controller members, Delete is an instance method, so a caller needs
            // a CourseDataController instance before calling it.
            WelvaNex.DAL.SqlDataProvider.DeleteCourseData(courseID);
        }
	}
}
