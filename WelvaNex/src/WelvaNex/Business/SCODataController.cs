using System;
using System.Collections;

namespace WelvaNex.Business
{
    /// <summary>
    /// SCO data class.
    /// </summary>
    public class SCODataController
    {

        /// <summary>
        /// Creates a new Data Controller for SCO Data.
        /// </summary>
        public SCODataController()
        {
        }

        /// <summary>
        /// Get s single SCO data.
        /// </summary>
        /// <param name="sCOID">SCOID of the SCO.</param>
        /// <returns>SCODataInfo object.</returns>
        public SCODataInfo Get(int sCOID)
        {
            return (SCODataInfo)CBO.FillObject(WelvaNex.DAL.SqlDataProvider.GetSCOData(sCOID), typeof(SCODataInfo));
        }

        /// <summary>
        /// List all Sco Data.
        /// </summary>
        /// <returns>ArrayList object</returns>
        public ArrayList List()
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.ListSCOData(), typeof(SCODataInfo));
        }

        /// <summary>
        /// RegisterCourse uses this to decide which progress rows each new learner gets.
        /// </summary>
        public static ArrayList GetByCourseID(int courseID)
        {
            return CBO.FillCollection(WelvaNex.DAL.SqlDataProvider.GetSCODataByCourseData(courseID), typeof(SCODataInfo));
        }

        /// <summary>
        /// This will add an SCO data object.
        /// </summary>
        /// <param name="objSCOData">SCODataInfo object.</param>
        public static int Add(SCODataInfo objSCOData)
        {
            // SCOID is not passed. The return value comes straight from the provider.
            return WelvaNex.DAL.SqlDataProvider.AddSCOData(objSCOData.CourseID, objSCOData.Identifier, objSCOData.Type, objSCOData.Title, objSCOData.Launch, objSCOData.ParameterString, objSCOData.DataFromLMS, objSCOData.Prerequisites, objSCOData.MasteryScore, objSCOData.MaxTimeAllowed, objSCOData.TimeLimitAction, objSCOData.Sequence, objSCOData.TheLevel);

        }
        /// <summary>
        /// This will update an SCO data object.
        /// </summary>
        /// <param name="objSCOData">SCODataInfo object.</param>
        public void Update(SCODataInfo objSCOData)
        {

            // Learner progress rows keep the Identifier copied at enrolment. Changing Identifier
            // here leaves existing learners' rows holding the old value.
            WelvaNex.DAL.SqlDataProvider.UpdateSCOData(objSCOData.SCOID, objSCOData.CourseID, objSCOData.Identifier, objSCOData.Type, objSCOData.Title, objSCOData.Launch, objSCOData.ParameterString, objSCOData.DataFromLMS, objSCOData.Prerequisites, objSCOData.MasteryScore, objSCOData.MaxTimeAllowed, objSCOData.TimeLimitAction, objSCOData.Sequence, objSCOData.TheLevel);
        }
        /// <summary>
        /// Delete an SCO data object from the database.
        /// </summary>
        /// <param name="sCOID">SCOID for the SCO data.</param>
        public void Delete(int sCOID)
        {
            // Learner progress rows point to units by Identifier, not by SCOID.
            WelvaNex.DAL.SqlDataProvider.DeleteSCOData(sCOID);
        }
    }
}
