/*
 * Lists the courses the signed-in user can take and registers the user for the one whose row
 * raises a command. Page_Load fills the grid from CourseDataController.ListAvailable, keyed by the
 * id UserInfo returns for the login name. When a grid row fires ItemCommand, dgCourses_ItemCommand
 * reads that row's course id and passes it to UserCoursesController.RegisterCourse. A result of
 * zero shows lblError. Any other result sends the browser to default.aspx.
 */
namespace WelvaNex {
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Microsoft.VisualBasic;
	using WelvaNex.Business;
	
	/// <summary>
	///		Summary description for CourseRegister.
	/// </summary>
	public class CourseRegister : System.Web.UI.Page {

        [System.Runtime.CompilerServices.AccessedThroughProperty("dgCourses")]
        private DataGrid _dgCourses;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Form1")]
        private HtmlForm _Form1;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblError")]
        private Label _lblError;
        private object designerPlaceholderDeclaration;
	
        /// <summary>
        /// Every time a grid is assigned, the handler is removed from the old grid and added to the
        /// new one. This keeps exactly one ItemCommand subscription on whichever grid the page
        /// currently holds.
        /// </summary>
        protected virtual DataGrid dgCourses {
            get { return _dgCourses; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_dgCourses != null)) {
                    _dgCourses.ItemCommand -= new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCourses_ItemCommand);
                }
                _dgCourses = value;
                if ((_dgCourses != null)) {
                    _dgCourses.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCourses_ItemCommand);
                }
            }
        }

        protected virtual HtmlForm Form1 {
            get { return _Form1; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_Form1 != null)) {
                }
                _Form1 = value;
                if ((_Form1 != null)) {
                }
            }
        }

        protected virtual Label lblError {
            get { return _lblError; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_lblError != null)) {
                }
                _lblError = value;
                if ((_lblError != null)) {
                }
            }
        }
	
		/// <summary>
		/// Wiring Init and Load here means the designer's InitializeComponent needs no event
		/// hookups.
		/// </summary>
		public CourseRegister() {
            this.Init += new System.EventHandler(this.Page_Init);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        
        private void Page_Init(object sender, System.EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }
        
        #region Web Form Designer generated code
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
        }
        #endregion
	
		/// <summary>
		/// This runs on every request, postbacks included, with the user id looked up from
		/// User.Identity.Name each time.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) 
		{
			//  Get a list of all available courses for the user
			dgCourses.DataSource = CourseDataController.ListAvailable(UserInfo.GetUserID(this.User.Identity.Name));
			dgCourses.DataBind();
		}
		
		private void dgCourses_ItemCommand(object s, DataGridCommandEventArgs e) {
			// The course id comes from the text of the row's third cell, at index 2. A cell
			// holding "17" gives 17. Text that is not numeric makes Convert.ToInt32 throw a
			// FormatException.
			int iCourseID = System.Convert.ToInt32(e.Item.Cells[2].Text);
			int newEventID = WelvaNex.Business.UserCoursesController.RegisterCourse(UserInfo.GetUserID(this.User.Identity.Name), iCourseID);
			
			// Zero is the failure signal. Any nonzero value, positive or negative, is treated as a
			// successful registration.
			if ((newEventID == 0)){
				//If the user could not be registered for this course then give them an error, else go back to the start page
				lblError.Visible = true;
			} else {
				// The URL is relative, so it resolves against this page's folder. Redirect(string)
				// ends the response, so nothing after it runs.
				Response.Redirect("default.aspx");
			}
		}
	}

}
