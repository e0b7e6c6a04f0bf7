/*
 * Fills a course edit form from stored course data. A host sets CourseID before this control's
 * Load runs; Load then fetches that course through CourseDataController and copies its fields into
 * the text boxes, check boxes and drop-down list. The course ID text box also records which course
 * the form currently shows.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaNex.Business;

namespace WelvaNex.CourseManager
{
    public class EditCourse : LMSModuleBase
    {
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.RadioButton chkActive;
        protected System.Web.UI.WebControls.CheckBox chkAutoSequencing;
        protected System.Web.UI.WebControls.DropDownList ddlOrgStructure;
        protected System.Web.UI.WebControls.TextBox txtCourseID;
        protected System.Web.UI.WebControls.TextBox txtCourseTitle;
        protected System.Web.UI.WebControls.CheckBox chkTOCAlways;
        protected System.Web.UI.WebControls.TextBox txtCoursePath;
        protected System.Web.UI.WebControls.TextBox txtTOCWidth;
        protected System.Web.UI.WebControls.TextBox txtWidth;
        protected System.Web.UI.WebControls.TextBox txtHeight;

        /// <summary>
        /// Stays 0 until a host sets CourseID, so a visible form with no course set would look up
        /// course 0.
        /// </summary>
        int _CourseID;

        public EditCourse()
        {
            Init += new EventHandler(Page_Init);
            Load += new EventHandler(Page_Load);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }
        /// <summary>
        /// Only read in Load, so a value set after Load leaves the form unchanged for that request.
        /// </summary>
        public int CourseID
        {
            set
            {
                _CourseID = value;
            }
            get
            {
                return _CourseID;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            //load up this courses data into the form
            if (Visible && txtCourseID.Text != _CourseID.ToString())
            {
                // Fills the form only when it does not hold this course yet, so edits typed into
                // it survive later postbacks.
                var _Course = CourseDataController.Get(_CourseID);
                txtCourseID.Text = _Course.CourseID.ToString();
                txtCourseTitle.Text = _Course.CourseTitle;
                txtCoursePath.Text = _Course.CoursePath;
                txtWidth.Text = _Course.ContentWidth.ToString();
                txtHeight.Text = _Course.ContentHeight.ToString();
                txtTOCWidth.Text = _Course.TOCWidth.ToString();
                chkTOCAlways.Checked = _Course.TOCAlways;
                // The stored OrgStructure must match an item already in the list, or setting
                // SelectedValue throws.
                ddlOrgStructure.SelectedValue = _Course.OrgStructure;
                chkAutoSequencing.Checked = _Course.AutoSequencing;
                chkActive.Checked = _Course.Active;
            }
        }
    }
}
