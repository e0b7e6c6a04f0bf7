/*
 * Holds one user account and provides static helpers that run stored procedures through SqlHelper.
 * ValidateUser and GetUserID return a single value converted to int, ListUsers returns an open
 * reader, and load copies the first row of a dataset into a new UserInfo. UpdateUser and AddUser
 * send every field except UserID as positional parameters. The first four helpers get the
 * connection string from Configuration.GetConnnectionString, while the update and add helpers read
 * the ConnectionString app setting directly.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

using WelvaNex.DAL;


namespace WelvaNex.Business
{
	public class UserInfo
	{
		private int _userID;
		private string _userName;
		private string _lastName;
		private string _firstName;
		private string _middleName;
		private  bool _admin;
		private string _password;
		private string _email;
		private bool _active;

		public UserInfo()
		{
			
		} // end of UserInfo()
		
		public int UserID
		{
			get {return _userID;}
			set {_userID = value;}
		}
		
		public string UserName
		{
			get {return _userName;}
			set {_userName = value;}
		}
		
		public string LastName
		{
			get {return _lastName;}
			set {_lastName = value;}
		}
		
		public string FirstName
		{
			get {return _firstName;}
			set {_firstName = value;}
		}
		
		public string MiddleName
		{
			get {return _middleName;}
			set {_middleName = value;}
		}
		
		public  bool Admin
		{
			get {return _admin;}
			set {_admin = value;}
		}
		
		public string Password
		{
			get {return _password;}
			set {_password = value;}
		}
		
		public string Email
		{
			get {return _email;}
			set {_email = value;}
		}
		
		public bool Active
		{
			get {return _active;}
			set {_active = value;}
		}
		
		// validates user
		public static int ValidateUser(string uName, string passwd)
		{		
			string connectionString = Configuration.GetConnnectionString();
			string storedProcedure = "WelvaNex_UserLogin";

			// Convert.ToInt32 turns a null scalar into 0 but throws if the procedure returns a
			// database NULL.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, storedProcedure, uName, passwd));
		} // end of ValidateUser()


		// returns the UserID that goes with the user login
		public static int GetUserID(string uName)
		{
			string connectionString = Configuration.GetConnnectionString();
			string storedProcedure = "WelvaNex_GetUserIDByName";

			return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, storedProcedure, uName));	
		} // end of GetUserID()


		// returns list of users
		public static IDataReader ListUsers()
		{
			// The reader is returned still open, so the caller reads it and closes it.
			return  SqlHelper.ExecuteReader(Configuration.GetConnnectionString(), 
				"WelvaNex_ListUsers"); 
		} // end of ListUsers()
		
		public static UserInfo load(string uName)
		{
			UserInfo myUser = new UserInfo();

			string connectionString = Configuration.GetConnnectionString();
			string storedProcedure = "WelvaNex_UserInfoGet";

			
			DataSet objDataSet = SqlHelper.ExecuteDataset(connectionString, 
				storedProcedure, uName);

			// With no matching row the method returns an empty UserInfo (UserID 0, strings null,
			// flags false) instead of null.
			if (objDataSet.Tables[0].Rows.Count < 1)
				return myUser;
			
			DataRow drUser;

			// Only the first row is used if the procedure returns more than one.
			drUser = objDataSet.Tables[0].Rows[0];
			myUser.UserID = Convert.ToInt32(drUser["UserID"]);
			myUser.UserName = drUser["UserName"].ToString();
			myUser.LastName = drUser["LastName"].ToString();
			myUser.FirstName = drUser["FirstName"].ToString();
			myUser.MiddleName = drUser["MiddleName"].ToString();
			// A NULL password becomes an empty string; ToString on the name columns also yields an
			// empty string for NULL.
			myUser.Password = Convert.ToString(drUser["Password"] == DBNull.Value ? "" : drUser["Password"]);			
			// Convert.ToBoolean throws on a database NULL, so Admin and Active must hold values.
			myUser.Admin = Convert.ToBoolean(drUser["Admin"]);
			myUser.Email = Convert.ToString(drUser["Email"]);
			myUser.Active = Convert.ToBoolean(drUser["Active"]);

			return myUser;
		} // end of load()
		
		// update an existing user
		public static bool UpdateUser(UserInfo User)
		{
			string connectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			string storedProcedure = "WelvaNex_UserInfoUpdate";
		
			// The values are matched to the procedure's parameters by position, so this order must
			// follow the procedure's parameter list; UserID is not sent.
			SqlHelper.ExecuteScalar(connectionString, storedProcedure, 
				User.UserName, User.LastName, 
				User.FirstName, User.MiddleName, 
				User.Admin, User.Password, 
				User.Email, User.Active);

			// Returns true whenever ExecuteScalar does not throw; the scalar result is ignored.
			return true;
		} // end of UpdateUser()

		// add a new user
		public int AddUser(UserInfo User)
		{
			// Unlike the other helpers, this is an instance method, so a UserInfo instance is
			// needed to call it.
			string connectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			string storedProcedure = "WelvaNex_UserInfoAdd";
				
			// Sends the same fields in the same order as the update and returns the procedure's
			// scalar result as an int.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, storedProcedure, 
				User.UserName, User.LastName, 
				User.FirstName, User.MiddleName, 
				User.Admin, User.Password, 
				User.Email, User.Active));
		} // end of AddUser()

	} // end of class UserInfo()
} // end of namespace
