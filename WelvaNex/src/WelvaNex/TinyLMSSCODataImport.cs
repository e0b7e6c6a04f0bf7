using System.Xml;
using WelvaNex.Business;

namespace WelvaNex
{
	/// <summary>
	/// Reads the course.xml that TinyLMS writes beside an unpacked package:
	/// &lt;course title="..."&gt;, then one &lt;item&gt; per item of the package's organization, in
	/// order, with the attributes identifier, type, title, launch, parameters, datafromlms,
	/// prerequisites, masteryscore, maxtimeallowed, timelimitaction and depth (1 for a top item).
	/// </summary>
	public class TinyLMSSCODataImport
	{
		public static string GetCourseTitle(string courseXmlPath)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(courseXmlPath);
			return doc.DocumentElement.GetAttribute("title");
		}

		/// <summary>
		/// Adds one unit per item, numbered in order, with the item's depth as its level.
		/// </summary>
		public static void GetCourseData(string courseXmlPath, int courseID)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(courseXmlPath);
			int sequence = 0;
			foreach (XmlElement item in doc.DocumentElement.SelectNodes("item"))
			{
				SCODataInfo sco = new SCODataInfo();
				sco.CourseID = courseID;
				sco.Identifier = item.GetAttribute("identifier");
				sco.Type = item.GetAttribute("type");
				sco.Title = item.GetAttribute("title");
				sco.Launch = item.GetAttribute("launch");
				sco.ParameterString = item.GetAttribute("parameters");
				sco.DataFromLMS = item.GetAttribute("datafromlms");
				sco.Prerequisites = item.GetAttribute("prerequisites");
				sco.MasteryScore = item.GetAttribute("masteryscore");
				sco.MaxTimeAllowed = item.GetAttribute("maxtimeallowed");
				sco.TimeLimitAction = item.GetAttribute("timelimitaction");
				sco.Sequence = ++sequence;
				sco.TheLevel = int.Parse(item.GetAttribute("depth"));
				SCODataController.Add(sco);
			}
		}
	}
}
