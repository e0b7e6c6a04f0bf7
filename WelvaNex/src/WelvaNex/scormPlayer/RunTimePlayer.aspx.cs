using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using WelvaNex.Business;

namespace WelvaNex
{
	/// <summary>
	/// Runs a learning event's course: its units in a table of contents, the first unit that has a
	/// launch in a frame. The page's script gives each unit the SCORM 1.2 API object and keeps its
	/// record through LMSPostBack.asmx.
	/// </summary>
	public class RunTimePlayer : System.Web.UI.Page
	{
		protected Repeater rptUnits;
		protected UserCoursesInfo LearningEvent;
		protected SCODataInfo FirstUnit;

		public RunTimePlayer()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LearningEvent = new UserCoursesController().GetLearningEvent(Convert.ToInt32(Request.QueryString["evt"]));
			ArrayList units = SCODataController.GetByCourseID(LearningEvent.CourseID);
			foreach (SCODataInfo unit in units)
				if (FirstUnit == null && !string.IsNullOrEmpty(unit.Launch))
					FirstUnit = unit;
			rptUnits.DataSource = units;
			rptUnits.DataBind();
		}

		protected string LaunchUrl(SCODataInfo unit)
		{
			return LearningEvent.CoursePath + unit.Launch + unit.ParameterString;
		}

		/// <summary>
		/// One entry of the table of contents, indented by level: a link into the frame for a
		/// unit with a launch, else its title.
		/// </summary>
		protected string Entry(object item)
		{
			SCODataInfo unit = (SCODataInfo)item;
			string entry = HttpUtility.HtmlEncode(unit.Title);
			if (!string.IsNullOrEmpty(unit.Launch))
				entry = "<a href=\"" + HttpUtility.HtmlAttributeEncode(LaunchUrl(unit)) + "\" target=\"content\" data-unit=\""
					+ HttpUtility.HtmlAttributeEncode(unit.Identifier) + "\" onclick=\"return openUnit(this)\">" + entry + "</a>";
			return "<div style=\"padding-left:" + (unit.TheLevel - 1) * 16 + "px\">" + entry + "</div>";
		}

		protected static string Script(string value)
		{
			return HttpUtility.JavaScriptStringEncode(value ?? "", true);
		}
	}
}
