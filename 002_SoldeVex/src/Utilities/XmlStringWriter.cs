/*
 * Builds XML as separate string fragments that the caller joins. The constructor fixes the
 * declaration line. OpenTag records each prefixed tag name in m_tagList, and CloseTag hands that
 * list to XmlUtilities to produce the matching closing text. InlineTag and Output format single
 * elements and pass the current tag count along, with the optional error callback.
 */
using System;
using System.Collections;


namespace SoldeVex.Utilities
{
	public class XmlStringWriter
	{
        public static readonly string XmlVersion = "1.0";

        public XmlStringWriter()
            :this("ISO-8859-1")
        {}
        /// <summary>
        /// With the default constructor this gives &lt;?xml version="1.0"
        /// encoding="ISO-8859-1"?&gt;, which only InitialString exposes.
        /// </summary>
        public XmlStringWriter(string encoding)
		{
			m_initalString = string.Format(@"<?xml version=""{0}"" encoding=""{1}""?>", XmlVersion, encoding);
		}

        private string m_initalString;

        private ArrayList m_tagList       = new ArrayList();

        private string m_nameSpace        = null;

        private XmlUtilities.ErrorCallback m_errorCallback = null;

        public XmlUtilities.ErrorCallback OnError
        {
            set
            {
                m_errorCallback = value;
            }
        }

        public string InitialString
        {
            get 
            {
                return m_initalString;
            }
		}

        public string NameSpace
        {
            get
            {
                return m_nameSpace;
            }
            set
            {
                // Blank input clears the prefix. Otherwise all colons are removed and one is
                // appended, so " ns: " becomes "ns:".
                m_nameSpace = !Str.IsValid(value) ? null : value.Trim().Replace(":", "") + ":";
            }
        }

        public string OpenTag(string name, params object[] objects)
        {
            string tagName = m_nameSpace + name;

            m_tagList.Add(new XmlTag(tagName));

            // The index is taken after the add, so the first OpenTag passes 0.
            return XmlUtilities.XmlTOpenString("OpenTag", m_errorCallback, m_tagList.Count - 1, tagName, objects);
        }

        public string CloseTag()
        {
            return XmlUtilities.XmlTCloseString(m_tagList);
        }

        public string InlineTag(string name, object value)
        {
            // This passes Count rather than Count - 1, so an inline element inside one open tag
            // gets 1.
            return XmlUtilities.XmlValueString("InlineTag", m_errorCallback, m_tagList.Count, m_nameSpace + name, new object[] { value }); 
        }

        public string Output(string name, params object[] objects)
        {
            return XmlUtilities.XmlOutputString("Output", m_errorCallback, m_tagList.Count, m_nameSpace + name, objects);
        }
    }
}
