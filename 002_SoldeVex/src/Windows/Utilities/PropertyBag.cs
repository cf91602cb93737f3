/*
 * Lets a PropertyGrid show and edit values that belong to no real object. Each PropertySpec
 * becomes a PropertyDescriptor, and reading or writing it raises the bag's GetValue or SetValue
 * event with that spec. Whoever handles these events keeps the actual values. Without a GetValue
 * handler every property reads as null, and without a SetValue handler edits are dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SoldeVex.Windows.Utilities
{
  /// <summary>
  /// One property shown by a PropertyBag: its name, type, category and description.
  /// </summary>
  public class PropertySpec
  {
    public PropertySpec(string name, Type type, string category = null, string description = null)
    {
      Name        = name;
      Type        = type;
      Category    = category;
      Description = description;
    }

    public string Name { get; }

    public Type Type { get; }

    public string Category { get; }

    public string Description { get; }
  }

  public class PropertySpecEventArgs : EventArgs
  {
    public PropertySpecEventArgs(PropertySpec property, object value)
    {
      Property = property;
      Value    = value;
    }

    public PropertySpec Property { get; }

    /// <summary>
    /// Settable so that a GetValue handler can fill it in; the descriptor returns whatever it holds
    /// afterwards.
    /// </summary>
    public object Value { get; set; }
  }

  /// <summary>
  /// A bag of PropertySpecs that a PropertyGrid shows as if they were the properties of an object;
  /// every value is read and written through OnGetValue and OnSetValue.
  /// </summary>
  public class PropertyBag : ICustomTypeDescriptor
  {
    private readonly List<PropertySpec> m_properties = new List<PropertySpec>();

    public event PropertySpecEventHandler GetValue;
    public event PropertySpecEventHandler SetValue;

    /// <summary>
    /// The live list, not a copy: specs added here appear on the next GetProperties call.
    /// </summary>
    public List<PropertySpec> Properties
    {
      get { return m_properties; }
    }

    protected virtual void OnGetValue(PropertySpecEventArgs e)
    {
      GetValue?.Invoke(this, e);
    }

    protected virtual void OnSetValue(PropertySpecEventArgs e)
    {
      SetValue?.Invoke(this, e);
    }

    private class PropertySpecDescriptor : PropertyDescriptor
    {
      private readonly PropertyBag  m_bag;
      private readonly PropertySpec m_spec;

      public PropertySpecDescriptor(PropertyBag bag, PropertySpec spec, Attribute[] attributes) : base(spec.Name, attributes)
      {
        m_bag  = bag;
        m_spec = spec;
      }

      public override Type ComponentType { get { return m_bag.GetType(); } }
      /// <summary>
      /// Every spec is editable; there is no read-only flag per spec.
      /// </summary>
      public override bool IsReadOnly { get { return false; } }
      public override Type PropertyType { get { return m_spec.Type; } }
      public override bool CanResetValue(object component) { return false; }
      public override void ResetValue(object component) { }
      /// <summary>
      /// Values cannot be reset and are never reported as changed from a default.
      /// </summary>
      public override bool ShouldSerializeValue(object component) { return false; }

      /// <summary>
      /// The component argument is ignored; each read raises GetValue on the bag with a fresh args
      /// object whose Value starts as null.
      /// </summary>
      public override object GetValue(object component)
      {
        var e = new PropertySpecEventArgs(m_spec, null);
        m_bag.OnGetValue(e);
        return e.Value;
      }

      public override void SetValue(object component, object value)
      {
        m_bag.OnSetValue(new PropertySpecEventArgs(m_spec, value));
      }
    }

    /// <summary>
    /// Descriptors are rebuilt from m_properties on every call, and the attributes filter is not
    /// applied. Category and Description become attributes only when they are not null, so a spec
    /// with neither carries no attributes.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      var descriptors = new List<PropertyDescriptor>();
      foreach (PropertySpec spec in m_properties)
      {
        var specAttributes = new List<Attribute>();
        if (spec.Category != null)
          specAttributes.Add(new CategoryAttribute(spec.Category));
        if (spec.Description != null)
          specAttributes.Add(new DescriptionAttribute(spec.Description));
        descriptors.Add(new PropertySpecDescriptor(this, spec, specAttributes.ToArray()));
      }
      return new PropertyDescriptorCollection(descriptors.ToArray());
    }

    public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
    public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
    public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
    public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
    public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
    public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
    /// <summary>
    /// No property is preselected as the default.
    /// </summary>
    public PropertyDescriptor GetDefaultProperty() { return null; }
    public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
    public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
    public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
    /// <summary>
    /// The bag itself is the owner passed to GetValue and SetValue.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
  }
}
