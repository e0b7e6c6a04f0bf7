using System.Collections;

namespace WelvaNex.Business
{
    /// <summary>
    /// User Sco Data class.
    /// </summary>
    public class UserSCODataController
    {

        /// <summary>
        /// Creates a new Data Controller for Sco Data.
        /// </summary>
        public UserSCODataController()
        {
        }

        /// <summary>
        /// Get a SCO.  Can be called statically.
        /// </summary>
        /// <param name="EventID">EventID of the SCO.</param>
        /// <param name="Identifier">Identifier of the SCO.</param>
        /// <returns>UserSCODataInfo object.</returns>
        public static UserSCODataInfo GetSCO(int EventID, string Identifier)
        {
            // The row is found by learning event and unit identifier together, not by SCOID.
            return (UserSCODataInfo)CBO.FillObject(WelvaNex.DAL.SqlDataProvider.GetUserSCOData(EventID, Identifier), typeof(UserSCODataInfo));
        }

        /// <summary>
        /// Get an ArrayList of the SCOs taken as part of a learning event (event).
        /// </summary>
        /// <param name="EventID">EventID of the learning event.</param>
        /// <returns>ArrayList</returns>
        public ArrayList GetEventSCOs(int EventID)
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.GetUserSCODataByEventID(EventID), typeof(UserSCODataInfo));
        }

        /// <summary>
        /// List all Sco Data.
        /// </summary>
        /// <returns>ArrayList object</returns>
        public ArrayList List()
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.ListUserSCOData(), typeof(UserSCODataInfo));
        }

        /// <summary>
        /// Runs the same query as GetEventSCOs, so the argument is an event ID, not a user ID.
        /// </summary>
        public  ArrayList GetByUserCourses(int eventID)
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.GetUserSCODataByEventID(eventID), typeof(UserSCODataInfo));

        }

        /// <summary>
        /// This will add an SCO data object.
        /// </summary>
        /// <param name="objUserSCOData">UserSCODataInfo object.</param>
        public static int Add(UserSCODataInfo objUserSCOData)
        {
           
            // Only these seven fields are stored. LessonLocation, TotalTime and Credit set on the
            // object are not passed here, so they take effect only through Update.
            return WelvaNex.DAL.SqlDataProvider.AddUserSCOData(objUserSCOData.EventID, objUserSCOData.Identifier, objUserSCOData.LessonStatus, objUserSCOData.SCOExit, objUserSCOData.SCOEntry, objUserSCOData.RawScore, objUserSCOData.SuspendData);
        }

        /// <summary>
        /// This will update all the cmi data for a user object.  All values are required even if some are just unchanged from the previous state.
        /// </summary>
        /// <param name="objUserSCOData">UserSCODataInfo object.</param>
        public static void Update(UserSCODataInfo objUserSCOData)
        {
            // SCOID picks the row, so it must come from a loaded record. Every other field is
            // written over, so unset fields overwrite stored progress.
            WelvaNex.DAL.SqlDataProvider.UpdateUserSCOData(objUserSCOData.SCOID, objUserSCOData.EventID, objUserSCOData.Identifier, objUserSCOData.LessonStatus, objUserSCOData.LessonLocation, objUserSCOData.SCOExit, objUserSCOData.SCOEntry, objUserSCOData.RawScore, objUserSCOData.SuspendData, objUserSCOData.TotalTime, objUserSCOData.Credit);
        }

        /// <summary>
        /// Delete an SCO data object from the database.
        /// </summary>
        /// <param name="sCOID">SCOID of the object.</param>
        public void Delete(int sCOID)
        {
            WelvaNex.DAL.SqlDataProvider.DeleteUserSCOData(sCOID);
        }

        /// <summary>
        /// Changes only the status of the row matched by event and identifier, with no SCOID
        /// needed.
        /// </summary>
        public static void UpdateStatus(int EventID, string Identifier, string status)
        {
            WelvaNex.DAL.SqlDataProvider.UpdateUserSCOStatus(EventID, Identifier, status);
        }
	
    }
}
