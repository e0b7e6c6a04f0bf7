/*
 * Static data-access layer that maps each course, SCO, user-course, user-SCO, LMS-setting and
 * database-version operation to a named stored procedure run through SqlHelper. Most methods read
 * the connection string from the "ConnectionString" app setting. Read methods return the
 * IDataReader that SqlHelper produces, and write methods pass their arguments positionally. Many
 * of those arguments are first wrapped by GetNull. ExecuteScript splits a script into GO-separated
 * batches and runs each as plain text, optionally inside one transaction. It reports SqlException
 * failures as returned text instead of throwing them.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace WelvaNex.DAL
{

	/// <summary>
	/// The constructor is empty and every member is static, so callers use the class without
	/// creating an instance.
	/// </summary>
	public class SqlDataProvider
	{
		public SqlDataProvider()
		{
		}

		/// <summary>
		/// Delegates to Null.GetNull with DBNull.Value as the second argument, and wraps most
		/// values sent to the write procedures below.
		/// </summary>
		public static object GetNull(object Field)
		{
			return Null.GetNull(Field, DBNull.Value);
		}

		/// <summary>
		/// Runs the procedure with courseID as its only parameter and hands SqlHelper's reader
		/// straight back to the caller.
		/// </summary>
		public static IDataReader GetCourseData(int courseID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_CourseDataGet", courseID);
		}


		public static IDataReader ListCourseData()
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_CourseDataList");
		}

		public static IDataReader ListCoursesAvailable(int userID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_GetCoursesAvailable", userID);
		}

		/// <summary>
		/// Converts the procedure's scalar result to int. Convert.ToInt32 turns a null result into
		/// 0 but throws InvalidCastException on DBNull.
		/// </summary>
		public static int AddCourseData(string courseTitle, bool active, string coursePath, string cAMData)
		{
			return Convert.ToInt32(SqlHelper.ExecuteScalar(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_CourseDataAdd", GetNull(courseTitle), GetNull(active), GetNull(coursePath), GetNull(cAMData)));
		}

		/// <summary>
		/// courseID is passed raw while the other values go through GetNull. SqlHelper matches
		/// values by position, so this order must follow the procedure's parameter list.
		/// </summary>
		public static void UpdateCourseData( int courseID, string courseTitle, bool active, string coursePath, string cAMData)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_CourseDataUpdate", courseID, GetNull(courseTitle), GetNull(active), GetNull(coursePath), GetNull(cAMData));
		}

		public static void DeleteCourseData(int courseID)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_CourseDataDelete", courseID);
		}

		public static IDataReader GetSCOData(int sCOID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_SCODataGet", sCOID);
		}

		public static IDataReader ListSCOData()
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_SCODataList");
		}

		public static IDataReader GetSCODataByCourseData(int courseID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_SCODataGetByCourseID", courseID);
		}

		/// <summary>
		/// Every one of the thirteen values, including the ints, goes through GetNull before being
		/// sent in this order.
		/// </summary>
		public static int AddSCOData(int courseID, string identifier, string type, string title, string launch, string parameterString, string dataFromLMS, string prerequisites, string masteryScore, string maxTimeAllowed, string timeLimitAction, int sequence, int theLevel)
		{
			return Convert.ToInt32(SqlHelper.ExecuteScalar(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_SCODataAdd", GetNull(courseID), GetNull(identifier), GetNull(type), GetNull(title), GetNull(launch), GetNull(parameterString), GetNull(dataFromLMS), GetNull(prerequisites), GetNull(masteryScore), GetNull(maxTimeAllowed), GetNull(timeLimitAction), GetNull(sequence), GetNull(theLevel)));
		}

		public static void UpdateSCOData( int sCOID, int courseID, string identifier, string type, string title, string launch, string parameterString, string dataFromLMS, string prerequisites, string masteryScore, string maxTimeAllowed, string timeLimitAction, int sequence, int theLevel)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_SCODataUpdate", sCOID, GetNull(courseID), GetNull(identifier), GetNull(type), GetNull(title), GetNull(launch), GetNull(parameterString), GetNull(dataFromLMS), GetNull(prerequisites), GetNull(masteryScore), GetNull(maxTimeAllowed), GetNull(timeLimitAction), GetNull(sequence), GetNull(theLevel));
		}

		public static void DeleteSCOData(int sCOID)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_SCODataDelete", sCOID);
		}

		/// <summary>
		/// Takes its connection string from Configuration.GetConnnectionString() rather than from
		/// the app setting used by the other methods. The scalar result is converted to int the
		/// same way as in AddCourseData.
		/// </summary>
		public static int IsUSerRegistered(int courseID, int userID)
		{
			return Convert.ToInt32(SqlHelper.ExecuteScalar(Configuration.GetConnnectionString(), "WelvaNex_CourseisUserRegistered", courseID, userID));
		}

		public static IDataReader GetUserCourses(int UserID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_GetCoursesForUser", UserID);
		}

		public static IDataReader ListUserCourses()
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_UserCoursesList");
		}

		public static IDataReader GetUserCoursesByEventID(int eventID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_GetEventData", eventID);
		}

		/// <summary>
		/// debug and RegistrationDate are sent unwrapped, while userID and courseID go through
		/// GetNull first.
		/// </summary>
		public static int RegisterUserForCourse(int userID, int courseID, bool debug, DateTime RegistrationDate)
		{
			return Convert.ToInt32(SqlHelper.ExecuteScalar(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserCoursesAdd", GetNull(userID), GetNull(courseID), debug, RegistrationDate));
		}

		public static void UpdateUserCourses( int eventID, int userID, int courseID, bool debug)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_UserCoursesUpdate", eventID, GetNull(userID), GetNull(courseID), GetNull(debug));
		}

		public static void DeleteUserCourses(int eventID)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "lmslite_UserCoursesDelete", eventID);
		}

		public static IDataReader GetUserSCOData(int EventID, string Identifier)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCODataGet", EventID, Identifier);
		}

		public static IDataReader ListUserSCOData()
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCODataList");
		}

		public static IDataReader GetUserSCODataByEventID(int eventID)
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCODataGetByUserCourses", eventID);
		}

		public static int AddUserSCOData( int EventID, string identifier, string lessonStatus, string sCOExit, string sCOEntry, string rawScore, string suspendData)
		{
			return Convert.ToInt32(SqlHelper.ExecuteScalar(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCODataAdd", GetNull(EventID), GetNull(identifier), GetNull(lessonStatus), GetNull(sCOExit), GetNull(sCOEntry), GetNull(rawScore), GetNull(suspendData)));
		}

		/// <summary>
		/// Sends eventID first and sCOID second, the reverse of the method's parameter order.
		/// totaltime and credit are sent here but are not accepted by AddUserSCOData.
		/// </summary>
		public static void UpdateUserSCOData( int sCOID, int eventID, string identifier, string lessonStatus, string lessonlocation, string sCOExit, string sCOEntry, string rawScore, string suspendData, string totaltime, string credit)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCODataUpdate", GetNull(eventID), sCOID, GetNull(identifier), GetNull(lessonStatus), GetNull(lessonlocation), GetNull(sCOExit), GetNull(sCOEntry), GetNull(rawScore), GetNull(suspendData), GetNull(totaltime), GetNull(credit));
		}

		public static void DeleteUserSCOData(int sCOID)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCODataDelete", sCOID);
		}

		public static void UpdateUserSCOStatus(int EventID, string Identifier, string lessonstatus)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UserSCOUpdateStatus", GetNull(EventID), GetNull(Identifier), GetNull(lessonstatus));
		}

        public static IDataReader GetLMSSettings()
        {
            return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_GetLMSSettings");
        }

        public static IDataReader GetLMSSetting(string SettingName)
        {
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_GetLMSSetting", SettingName);
        }


        /// <summary>
        /// SettingName, SettingValue and SettingIsSecure are all sent raw, without GetNull.
        /// </summary>
        public static void AddLMSSetting(string SettingName, string SettingValue, bool SettingIsSecure)
        {

			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_AddLMSSetting", SettingName, SettingValue, SettingIsSecure);

        }

        public static void UpdateLMSSetting(string SettingName, string SettingValue, bool SettingIsSecure)
        {
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UpdateLMSSetting", SettingName, SettingValue, SettingIsSecure);

        }

		public static IDataReader GetDatabaseVersion()
		{
			return SqlHelper.ExecuteReader(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_GetDatabaseVersion");
		}

		/// <summary>
		/// The three version parts are sent as separate positional ints, for example 1, 2, 0.
		/// </summary>
		public static void UpdateDatabaseVersion(int Major, int Minor, int Build)
		{
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], "WelvaNex_UpdateDatabaseVersion", Major, Minor, Build);
		}

		/// <summary>
		/// Runs the script without a transaction, so each batch commits on its own.
		/// </summary>
		public static string ExecuteScript(string Script)
		{
			return ExecuteScript(Script, false);

		}

		/// <summary>
		/// Returns the collected error text. An empty string means no batch reported a SqlException
		/// that was counted.
		/// </summary>
		public static string ExecuteScript(string Script, bool UseTransactions)
		{
			string [] sqlStatements;
			string separator;
			string strMessage = "";
			string strSQL = "";

			// Only "GO" followed by CRLF separates batches. A GO at the very end with no line
			// break stays part of the last batch.
			separator = "GO\r\n";
			// A limit of -1 keeps every piece, and CompareMethod.Text matches case-insensitively,
			// so "go\r\n" also splits. For "A\r\nGO\r\nB\r\nGO\r\n" the result is "A\r\n", "B\r\n"
			// and "".
			sqlStatements  = Microsoft.VisualBasic.Strings.Split(Script, separator, -1, Microsoft.VisualBasic.CompareMethod.Text);

			if (UseTransactions)
			{
				SqlConnection sqlConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
				sqlConnection.Open();

				try
				{
					SqlTransaction transaction = sqlConnection.BeginTransaction();

					foreach (string sql in sqlStatements)
					{
						strSQL = sql;

						// Skips whitespace-only pieces, such as the empty element left after a
						// trailing separator.
						if (sql.Trim() != "")
						{
                            bool ignoreError = false;
                            // A batch whose trimmed text starts with {IgnoreError} has every
                            // occurrence of that marker removed. Its failure is then left out of
                            // strMessage, so it neither appears in the result nor forces a
                            // rollback.
                            if (sql.Trim().StartsWith("{IgnoreError}")) { ignoreError = true; strSQL = strSQL.Replace("{IgnoreError}", ""); }
							try
							{
								// Every batch shares the one transaction and connection, so later
								// batches see uncommitted work from earlier ones.
								SqlHelper.ExecuteNonQuery(transaction, CommandType.Text, strSQL);
							}
							catch(SqlException sqlExec)
							{
								// Each counted failure adds the exception text and the failing
								// batch. Later batches still run.
								if (!ignoreError) strMessage = strMessage + sqlExec.ToString() + "\r\n\r\n" + strSQL + "\r\n\r\n" ;
							}
						}
					}
					
					// Commits only when no failure was counted; otherwise all batches, including
					// the successful ones, are rolled back together.
					if (strMessage.Length == 0)
					{
						transaction.Commit();
					}
					else
					{
						transaction.Rollback();
						// strSQL now holds the last piece of the script that was processed, not
						// necessarily the one that failed.
						strMessage = strMessage + "SQL Execution failed.  Database was rolled back\r\n\r\n" + strSQL + "\r\n\r\n";
					}
				}
				finally
				{
				        // Closes the connection after commit, rollback, or any exception other
				        // than SqlException, which propagates to the caller.
				        sqlConnection.Close();
				}
			}
			else
			{
				// Without a transaction each batch runs through its own SqlHelper call on the
				// connection string. A failed batch does not undo the effects of earlier ones.
				foreach (string sql in sqlStatements)
				{
					strSQL = sql;
					if (sql.Trim() != "")
					{
						try
						{
							SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnectionString"], CommandType.Text, strSQL);
						}
						catch(SqlException sqlExec)
						{
							strMessage = strMessage + sqlExec.ToString() + "\r\n\r\n" + strSQL + "\r\n\r\n" ;
						}
					}
				}
			}
			
			// Both paths return "" when every counted batch succeeded, so callers can test for an
			// empty result.
			return strMessage;
		}
	}
}
