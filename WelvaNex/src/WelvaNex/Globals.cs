using System.Web;

namespace WelvaNex
{
	public class Globals
	{
		/// <summary>
		/// Web path of the content folder, which holds the upload's temp folder and one folder per
		/// course; it ends with "/".
		/// </summary>
		public static string ContentPath
		{
			get { return VirtualPathUtility.ToAbsolute("~/WelvaNex/Content/"); }
		}

		/// <summary>
		/// The content folder on disk; it ends with a separator.
		/// </summary>
		public static string ContentMapPath
		{
			get { return HttpContext.Current.Server.MapPath("~/WelvaNex/Content/").TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar; }
		}
	}
}
