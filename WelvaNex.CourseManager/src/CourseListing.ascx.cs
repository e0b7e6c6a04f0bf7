using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaNex.Business;
using System.Collections.Generic;

namespace WelvaNex.CourseManager
{
    public class CourseListing : LMSModuleBase
    {
        protected System.Web.UI.WebControls.Panel EditCoursePanel;
        protected EditCourse EditCourse1;
        protected System.Web.UI.WebControls.Panel pnlCourseListing;
        protected System.Web.UI.WebControls.DataGrid dgCourseListing;

        public CourseListing()
        {
            Init += new EventHandler(Page_Init);
            Load += new EventHandler(Page_Load);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            dgCourseListing.EditCommand += new DataGridCommandEventHandler(dgCourseListing_EditCourse);
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }
        private void Page_Load(object sender, EventArgs e)
        {
            // The grid is bound only on the first request; on postbacks it is rebuilt from view
            // state, so courses added elsewhere appear only after a fresh load.
            if (IsPostBack == false)
            {
                dgCourseListing.DataSource = CourseDataController.List();
                dgCourseListing.DataBind();
                //hide the edit form
                EditCoursePanel.Visible = false;
            }
            // The chosen course reaches the edit form before its own Load on later postbacks.
            else if (ViewState["CourseID"] != null)
                EditCourse1.CourseID = (int)ViewState["CourseID"];

        }
        /// <summary>
        /// The edit form has already run its Load when this command arrives, so a new one is put
        /// in its place: added to the page, it runs its Load with the chosen course. It takes the
        /// old one's index, so its view state comes back to it on later postbacks.
        /// </summary>
        private void dgCourseListing_EditCourse(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int courseID = (int)dgCourseListing.DataKeys[e.Item.ItemIndex];
            ViewState["CourseID"] = courseID;
            EditCoursePanel.Visible = true;
            int index = EditCoursePanel.Controls.IndexOf(EditCourse1);
            EditCoursePanel.Controls.Remove(EditCourse1);
            EditCourse1 = (EditCourse)LoadControl("EditCourse.ascx");
            EditCourse1.ID = "EditCourse1";
            EditCourse1.CourseID = courseID;
            EditCoursePanel.Controls.AddAt(index, EditCourse1);
        }
    }
}
