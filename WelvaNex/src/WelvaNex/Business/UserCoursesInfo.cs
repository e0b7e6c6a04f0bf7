/*
 * Holds one user's enrollment in one course: the event, user and course identifiers, the user's
 * names, the course's path, title and content strings, layout settings for the content area and
 * table of contents, and the registration date. The class has only plain get/set properties with
 * no validation or data access, so other code sets every value and is responsible for keeping them
 * consistent.
 */
using System;
using System.Data.SqlClient;
using System.Web;

using WelvaNex.DAL;


namespace WelvaNex.Business
{
	public class UserCoursesInfo
	{
		private int _eventID;
		private int _userID;
		private int _courseID;
		private bool _debug;

		private string _userName;
		private string _fullName;
		private string _coursePath;
		private string _courseTitle;
		private string _camData;
		private string _orgStructure;

		private bool _autoSequencing;
		private int _contentWidth;
		private int _contentHeight;
		private int _tocWidth;
		private bool _tocAlways;

		private DateTime _registrationDate;

		/// <summary>
		/// Leaves the ints at 0, the bools false, the strings null and RegistrationDate at
		/// DateTime.MinValue until callers assign them.
		/// </summary>
		public UserCoursesInfo()
		{
		}

		/// <summary>
		/// Sets only the four identifying values through their properties; names, course data,
		/// layout and date keep their defaults.
		/// </summary>
		public UserCoursesInfo(int eventID, int userID, int courseID, bool debug)
		{
			EventID = eventID;
			UserID = userID;
			CourseID = courseID;
			Debug = debug;
		}

		
		public int EventID
		{
			get {return _eventID;}
			set {_eventID = value;}
		}

		public int UserID
		{
			get {return _userID;}
			set {_userID = value;}
		}

		public int CourseID
		{
			get {return _courseID;}
			set {_courseID = value;}
		}

		public bool Debug
		{
			get {return _debug;}
			set {_debug = value;}
		}

		public string UserName
		{
			get {return _userName;}
			set {_userName = value;}
		}
		
		public string FullName
		{
			get {return _fullName;}
			set {_fullName = value;}
		}
		
		public string CoursePath
		{
			get {return _coursePath;}
			set {_coursePath = value;}
		}
		
		public string CourseTitle
		{
			get {return _courseTitle;}
			set {_courseTitle = value;}
		}

		public string CAMData
		{
			get {return _camData;}
			set {_camData = value;}
		}

		public string ORGStructure
		{
			get {return _orgStructure;}
			set {_orgStructure = value;}
		}

		public bool AutoSequencing
		{
			get {return _autoSequencing;}
			set {_autoSequencing = value;}
		}

		/// <summary>
		/// The width and height are stored as given, so zero or negative values are accepted.
		/// </summary>
		public int ContentWidth
		{
			get {return _contentWidth;}
			set {_contentWidth = value;}
		}

		public int ContentHeight
		{
			get {return _contentHeight;}
			set {_contentHeight = value;}
		}

		public int TOCWidth
		{
			get {return _tocWidth;}
			set {_tocWidth = value;}
		}

		public bool TOCAlways
		{
			get {return _tocAlways;}
			set {_tocAlways = value;}
		}

		/// <summary>
		/// Reads DateTime.MinValue if it was never assigned.
		/// </summary>
		public DateTime RegistrationDate
		{
			get {return _registrationDate;}
			set {_registrationDate = value;}
		}


	} // end of class UserCoursesInfo
} // end of namespace
