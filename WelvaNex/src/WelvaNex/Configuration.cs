using System.Configuration;

namespace WelvaNex
{
	public class Configuration
	{
		/// <summary>
		/// The same "ConnectionString" app setting that the rest of the data layer reads.
		/// </summary>
		public static string GetConnnectionString()
		{
			return ConfigurationSettings.AppSettings["ConnectionString"];
		}
	}
}
