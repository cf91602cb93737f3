/*
 * Creates objects named in an XML configuration file that sits next to the executing assembly. The
 * constructor loads the file once and sets the validity flag only when loading succeeds.
 * StartApplication then searches that document for a matching App element, loads the assembly it
 * names and instantiates a type from it. Any failure is logged as a warning and yields null rather
 * than an exception.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Xml;
using log4net;

namespace SoldeVex.Utilities
{
  public class AppHelper
  {
    static readonly          log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private XmlDocument      m_xmlDocument    = new XmlDocument();
    /// <summary>
    /// Set only after XmlDocument.Load returns, so a missing file or malformed XML leaves it false
    /// and StartApplication returns null at once.
    /// </summary>
    private bool             m_fIsValid       = false;

    public  Hashtable        DevelopersAid    = new Hashtable();
    
    public AppHelper()
    {
      try 
      {
        string fileName = FileUtilities.FindFileAtTheSameLocation(Assembly.GetExecutingAssembly(), "AppHelperConfiguration.xml");
        if (fileName != null) 
        {
          m_xmlDocument.Load(fileName);
          m_fIsValid               = true;
        }
      }
      catch (Exception exc)
      {
        log.Warn(exc);
      }
    }

    public bool   IsValid
    {
      get {return m_fIsValid;}
    }
    
    /// <summary>
    /// Returns the first object that can be created for an App element whose name matches, or null
    /// if none can be created.
    /// </summary>
    public object StartApplication(string name)
    {
      if (m_fIsValid && name != null)
      {
        // Walks three levels: every top-level node except the XML declaration, its children, and
        // their children. So App elements must be grandchildren of the document element.
        foreach (XmlNode xmlNodeRoot in m_xmlDocument.ChildNodes)
          if (xmlNodeRoot.NodeType != XmlNodeType.XmlDeclaration)
          {
            foreach (XmlNode xmlNode in xmlNodeRoot.ChildNodes)
              foreach (XmlNode app in xmlNode.ChildNodes)
                if (app.Name == "App" && app.Attributes != null)
                {
                  XmlAttribute aname = app.Attributes["name"];
                  if (aname != null)
                  {
                    string aValueStr = aname.Value;
                    // Substring match, so a request for "Edit" also matches an App named "Editor";
                    // document order decides which one is tried first.
                    if (aValueStr != null && aValueStr.Contains(name))
                    {
                      XmlAttribute avalue = app.Attributes["value"];
                      if (avalue != null && (aValueStr = avalue.Value) != null)
                      {
                        // A value of "MainForm;x;Tools.dll" splits into three parts: part 0 is the
                        // type name and part 2 the assembly file. The middle part is not read
                        // here, and fewer than three parts skips the element.
                        string[] parmArr = aValueStr.Split(';');
                        if (parmArr.Length > 2)
                        {
                          Assembly assembly = null;
                          // Resolved relative to the assembly that called StartApplication. A
                          // lookup failure is logged and the search moves on to the next App
                          // element.
                          try { assembly = FileUtilities.FindAtTheSameLocation(Assembly.GetCallingAssembly(), parmArr[2]); } catch (Exception exc) { log.Warn(exc); }
                          if (assembly != null)
                          {
                            Type[] types = assembly.GetExportedTypes();
                            if (types != null)
                            {
                              aValueStr = parmArr[0];
                              // Compares the simple Name, not FullName, and needs a public
                              // parameterless constructor. If construction throws, the next type
                              // or element is tried.
                              foreach (Type t in types)
                                if (t.Name == aValueStr)
                                  try { return Activator.CreateInstance(t); } catch (Exception exc) { log.Warn(exc); }
                            }
                          }
                        }
                      }
                    }
                  }
                }
          }
      }
      return null;
    }

  }
}
