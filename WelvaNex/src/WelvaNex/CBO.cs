using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace WelvaNex
{
	/// <summary>
	/// Fills entity objects from a data reader: each column sets the property of the same name,
	/// converted to the property's type. Both methods close the reader.
	/// </summary>
	public class CBO
	{
		/// <summary>
		/// Returns null where the reader has no row.
		/// </summary>
		public static object FillObject(IDataReader dr, Type objType)
		{
			try
			{
				return dr.Read() ? CreateObject(dr, objType) : null;
			}
			finally
			{
				dr.Close();
			}
		}

		public static ArrayList FillCollection(IDataReader dr, Type objType)
		{
			ArrayList objects = new ArrayList();
			try
			{
				while (dr.Read())
					objects.Add(CreateObject(dr, objType));
			}
			finally
			{
				dr.Close();
			}
			return objects;
		}

		private static object CreateObject(IDataReader dr, Type objType)
		{
			object obj = Activator.CreateInstance(objType);
			for (int i = 0; i < dr.FieldCount; i++)
			{
				PropertyInfo property = objType.GetProperty(dr.GetName(i));
				if (property != null && property.CanWrite && !dr.IsDBNull(i))
					property.SetValue(obj, Convert.ChangeType(dr.GetValue(i), property.PropertyType), null);
			}
			return obj;
		}
	}
}
