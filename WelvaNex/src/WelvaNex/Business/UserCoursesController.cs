using System;
using System.Collections;

namespace WelvaNex.Business
{
    /// <summary>
    /// User Courses data CLASS.
    /// </summary>
    public class UserCoursesController
    {

        /// <summary>
        /// Creates a new Data Controller for User Courses.
        /// </summary>
        public UserCoursesController()
        {
        }

        public static ArrayList GetUserCourses(int UserID)
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.GetUserCourses(UserID), typeof(UserCoursesInfo));
            
        }

        /// <summary>
        /// List all Course Data.
        /// </summary>
        /// <returns>ArrayList object</returns>
        public ArrayList List()
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.ListUserCourses(), typeof(UserCoursesInfo));
        }

        /// <summary>
        /// Returns 0 if the learner is already enrolled, otherwise the new event ID. Callers tell
        /// the two cases apart by the zero.
        /// </summary>
        public static int RegisterCourse(int userID, int courseID)
        {
            // IsRegistered takes the course first and the user second, the reverse of this method.
            if (IsRegistered(courseID, userID) != 0)
            {
                return 0;
            }
            // New events are never debug events and are stamped with server local time.
            int Event = WelvaNex.DAL.SqlDataProvider.RegisterUserForCourse(userID, courseID, false, DateTime.Now);
            
            // Each unit of the course gets one progress row. A course with no units gets an event
            // with no rows.
            ArrayList Objs = SCODataController.GetByCourseID(courseID);
            foreach (object obj in Objs)
            {
                UserSCODataInfo SCO = new UserSCODataInfo();
                SCO.EventID = Event;
                SCO.Identifier = ((SCODataInfo)obj).Identifier.ToString();
                SCO.LessonLocation ="";
                // These are the starting values in the SCORM 1.2 data model: not attempted, and
                // entry from the beginning.
                SCO.LessonStatus = "not attempted";
                SCO.RawScore = "0";
                SCO.SCOEntry = "ab-initio";
                SCO.SCOExit = "";
                SCO.Credit ="true";

                // The ID returned for each new row is not kept.
                UserSCODataController.Add(SCO);
               

            }
            return Event;
           
        }

        public static int IsRegistered(int courseID, int userID)
        {
            return WelvaNex.DAL.SqlDataProvider.IsUSerRegistered(courseID, userID);
        }

        /// <summary>
        /// Gets data for a learning event (courses taken) by an EventID.
        /// </summary>
        /// <param name="eventID">EventID for the learning event.</param>
        /// <returns>UserCoursesInfo object.</returns>
        public UserCoursesInfo GetLearningEvent(int eventID)
        {
            return (UserCoursesInfo)CBO.FillObject(WelvaNex.DAL.SqlDataProvider.GetUserCoursesByEventID(eventID), typeof(UserCoursesInfo));
        }
        /// <summary>
        /// This will add learning event data to the database.
        /// </summary>
        /// <param name="objUserCourses">UserCoursesInfo object.</param>
        public int Add(UserCoursesInfo objUserCourses)
        {
            
            // Unlike RegisterCourse, this does not check for an existing enrolment and creates no
            // progress rows for the units.
            return WelvaNex.DAL.SqlDataProvider.RegisterUserForCourse(objUserCourses.UserID, objUserCourses.CourseID, objUserCourses.Debug, DateTime.Now);
        }

        /// <summary>
        /// This will update learning event data.
        /// </summary>
        /// <param name="objUserCourses">UserCoursesInfo objecct.</param>
        public void Update(UserCoursesInfo objUserCourses)
        {
            WelvaNex.DAL.SqlDataProvider.UpdateUserCourses(objUserCourses.EventID, objUserCourses.UserID, objUserCourses.CourseID, objUserCourses.Debug);
        }
        /// <summary>
        /// Delete a learning event object from the database.
        /// </summary>
        /// <param name="eventID">EventID of the object.</param>
        public void Delete(int eventID)
        {
            WelvaNex.DAL.SqlDataProvider.DeleteUserCourses(eventID);
        }
	}
}
