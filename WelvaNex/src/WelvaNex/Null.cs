namespace WelvaNex
{
	/// <summary>
	/// A null reference or an empty string counts as an empty value.
	/// </summary>
	public class Null
	{
		public static object GetNull(object Field, object Replacement)
		{
			return Field == null || Field as string == "" ? Replacement : Field;
		}
	}
}
