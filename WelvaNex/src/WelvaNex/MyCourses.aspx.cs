/*
 * Lists the signed-in user's courses as links that open a course player in a popup window, and
 * shows the admin panel only when a stored procedure reports that the user is an admin. The
 * constructor subscribes Page_Init and Page_Load to the page events. Page_Load builds one HTML
 * anchor string per course and binds the strings to the grid. The logout link signs the user out
 * and redirects. The control properties with handlers move those handlers to each newly assigned
 * control.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WelvaNex
{
	public class MyCourses : System.Web.UI.Page
	{
		#region "Control Variables"
		private System.Web.UI.WebControls.HyperLink _HyperLink1;
		private System.Web.UI.WebControls.Panel _UserOptions;
		private System.Web.UI.WebControls.Panel _pnlAdmin;
		private System.Web.UI.HtmlControls.HtmlForm _Form1;
		private System.Web.UI.WebControls.Label _Label2;
		private System.Web.UI.WebControls.Panel _CoursePanel;
		private System.Web.UI.WebControls.DataGrid _CourseGrid;
		private System.Web.UI.WebControls.Label _Label5;
		private System.Web.UI.WebControls.LinkButton _lnkLogout;
		#endregion
		//Web Form Designer generated code
		private object designerPlaceholderDeclaration;

		public MyCourses()
		{
			// Subscribing here attaches the handlers to the page's Init and Load events, so both
			// run on every request, including postbacks.
			base.Load += new System.EventHandler(Page_Load);
			base.Init += new System.EventHandler(Page_Init);
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
		}
		protected virtual System.Web.UI.WebControls.Label Label5
		{
			get
			{
				return _Label5;
			}
			// Synchronized makes the setter lock on this page instance while the field is
			// replaced.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Label5 != null)
				{
				}
				_Label5 = value;
				if (_Label5 != null)
				{
				}
			}
		}

		protected virtual System.Web.UI.WebControls.DataGrid CourseGrid
		{
			get
			{
				return _CourseGrid;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Detaching from the old grid before the swap keeps a replaced grid from still
				// calling into this page. It also keeps reassigning the same grid from attaching
				// the handler twice.
				if (_CourseGrid != null)
					_CourseGrid.SelectedIndexChanged -= CourseGrid_SelectedIndexChanged;
				_CourseGrid = value;
				if (_CourseGrid != null)
					_CourseGrid.SelectedIndexChanged += CourseGrid_SelectedIndexChanged;
			}
		}

		protected virtual System.Web.UI.WebControls.Panel CoursePanel
		{
			get
			{
				return _CoursePanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_CoursePanel != null)
				{
				}
				_CoursePanel = value;
				if (_CoursePanel != null)
				{
				}
			}
		}

		protected virtual System.Web.UI.WebControls.Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Label2 != null)
				{
				}
				_Label2 = value;
				if (_Label2 != null)
				{
				}
			}
		}

		protected virtual System.Web.UI.WebControls.HyperLink HyperLink1
		{
			get
			{
				return _HyperLink1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_HyperLink1 != null)
				{
				}
				_HyperLink1 = value;
				if (_HyperLink1 != null)
				{
				}
			}
		}
		protected virtual System.Web.UI.WebControls.LinkButton lnkLogout
		{
			get
			{
				return _lnkLogout;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same detach-then-attach pattern as CourseGrid, so lnkLogout_Click stays bound to
				// whichever link button is current.
				if (_lnkLogout != null)
					_lnkLogout.Click -= lnkLogout_Click;
				_lnkLogout = value;
				if (_lnkLogout != null)
					_lnkLogout.Click += lnkLogout_Click;
			}
		}

		protected virtual System.Web.UI.WebControls.Panel UserOptions
		{
			get
			{
				return _UserOptions;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_UserOptions != null)
				{
				}
				_UserOptions = value;
				if (_UserOptions != null)
				{
				}
			}
		}

		protected virtual System.Web.UI.HtmlControls.HtmlForm Form1
		{
			get
			{
				return _Form1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Form1 != null)
				{
				}
				_Form1 = value;
				if (_Form1 != null)
				{
				}
			}
		}

		protected virtual System.Web.UI.WebControls.Panel pnlAdmin
		{
			get
			{
				return _pnlAdmin;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_pnlAdmin != null)
				{
				}
				_pnlAdmin = value;
				if (_pnlAdmin != null)
				{
				}
			}
		}

		/// <summary>
		/// Based off of Page_Init event, initializes the page components
		/// </summary>
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();

		}

		/// <summary>
		/// inits Page, pulls in personalized mycourses list
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			ArrayList courseLinks = new ArrayList();
			// The user ID is looked up from the authenticated name, and each returned course
			// contributes exactly one grid row.
			foreach (Business.UserCoursesInfo course in Business.UserCoursesController.GetUserCourses(Business.UserInfo.GetUserID(User.Identity.Name)))
			{
				string cellData = "";
				// Every value placed inside the javascript: URL passes through ScriptArgument. For
				// example, a width of 800 and a height of 600 yield "width=800,height=600,
				// status=0" in the window features.
				cellData = "<a href=\"javascript:openBrWindow('scormPlayer/RunTimePlayer.aspx?evt=" + ScriptArgument(course.EventID) + "','course_win','width=" + ScriptArgument(course.ContentWidth) + ",height=" + ScriptArgument(course.ContentHeight) + ", status=0')\">";
				// The title is link text rather than script, so it is HTML-encoded instead of
				// JavaScript-encoded.
				cellData = cellData + HttpUtility.HtmlEncode(course.CourseTitle) + "</a>";
				courseLinks.Add(cellData);
			}

			// With zero courses, the grid is never bound and the whole course panel is hidden.
			if (courseLinks.Count == 0)
				CoursePanel.Visible = false;
			else
			{
				CourseGrid.DataSource = courseLinks;
				CourseGrid.DataBind();
			}

			string connectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			// The scalar result is converted to a Boolean with Visual Basic conversion rules. Both
			// branches set Visible explicitly, so the panel's visibility never depends on its
			// markup default.
			if (Microsoft.VisualBasic.CompilerServices.BooleanType.FromObject(DAL.SqlHelper.ExecuteScalar(connectionString, "WelvaNex_isAdmin", new object[] { User.Identity.Name })))
			{
				pnlAdmin.Visible = true;
			}
			else
			{
				pnlAdmin.Visible = false;
			}
		}

		private static string ScriptArgument(object value)
		{
			// The browser percent-decodes a javascript: href before running it, so a literal "%"
			// is re-encoded. For example, "50%" becomes "50%25", which the browser decodes back to
			// "50%". The escaping step keeps quotes and backslashes from ending the single-quoted
			// argument.
			return HttpUtility.JavaScriptStringEncode(Convert.ToString(value)).Replace("%", "%25");
		}

		private void lnkLogout_Click(System.Object sender, System.EventArgs e)
		{
			// SignOut removes the forms authentication ticket, so the redirect reaches
			// Default.aspx as an anonymous request.
			FormsAuthentication.SignOut();
			Response.Redirect("Default.aspx");
		}

		private void CourseGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
