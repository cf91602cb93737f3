/*
 * Reads boolean flags leniently: each IsTrue overload returns the parsed value, and false when the
 * input is null or does not parse as a boolean.
 */
using System.Xml;

using SoldeVex.Utilities;

namespace SoldeVex.Utilities
{
    public class XmlReader
    {
        public XmlReader()
        {
        }

		public static bool IsTrue(System.Xml.XmlAttribute xmlAttribute)
		{
			bool value;

			if (null != xmlAttribute && bool.TryParse(xmlAttribute.Value, out value))
			{
				return value;
			}
			return false;
		}

		/// <summary>
		/// Parses the object's ToString text, so both a boxed bool and a string such as "True" give
		/// true.
		/// </summary>
		public static bool IsTrue(object s)
		{
			bool value;

			if (null != s && bool.TryParse(s.ToString(), out value))
			{
				return value;
			}
			return false;
		}
    }
}
