/*
 * A property bag whose values live in a hashtable keyed by property name. The string indexer and
 * the get/set overrides share that table, so values written either way are visible through both.
 * PropertyEventArgs carries a single PropertySpec.
 */
using System;
using System.Collections;

namespace SoldeVex.Windows.Utilities
{
  public class PropertyTable : PropertyBag
  {
    private Hashtable  propValues;

    public PropertyTable()
    {
      propValues  =  new Hashtable();
    }

    public object this[string key]
    {
      get
      {
        return propValues[key];
      }

      set
      {
        propValues[key] = value;
      }
    }

    /// <summary>
    /// Fills e.Value before the base handler runs; an unknown name yields null.
    /// </summary>
    protected override void OnGetValue(PropertySpecEventArgs e)
    {
      e.Value = propValues[e.Property.Name];
      base.OnGetValue (e);
    }

    protected override void OnSetValue(PropertySpecEventArgs e)
    {
      propValues[e.Property.Name] = e.Value;
      base.OnSetValue (e);
    }
  }

  public class PropertyEventArgs : System.EventArgs
  {
    private PropertySpec  m_propertySpec;

    public PropertyEventArgs(PropertySpec propertySpec)
    {
      m_propertySpec				= propertySpec;
    }

    public PropertySpec Value
    {
      get {return m_propertySpec;}
    }
  }
}
