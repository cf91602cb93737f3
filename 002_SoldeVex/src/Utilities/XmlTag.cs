/*
 * Holds one opened element's prefixed name for XmlStringWriter's tag list.
 */
using System.Windows;
using System.Xml.Schema;



namespace SoldeVex.Utilities
{
    public class XmlTag
    {
        public string Name;

        public XmlTag(string name)
        {
                Name = name;
        }
	}
}
