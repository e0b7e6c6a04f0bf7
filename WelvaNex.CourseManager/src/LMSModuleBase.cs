namespace WelvaNex.CourseManager
{
    /// <summary>
    /// Base of the course-manager user controls.
    /// </summary>
    public class LMSModuleBase : System.Web.UI.UserControl
    {
    }
}
