/*
 * Reads and writes per-user settings below HKEY_CURRENT_USER, under Software, the company part,
 * Application and the application name. Each entry key may contain backslashes: Key moves every
 * segment but the last into the subkey path, and the last one names the value or subkey. Most
 * operations catch all exceptions and fall back to the supplied default or do nothing. A static
 * helper separately scans HKEY_CLASSES_ROOT\CLSID.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace SoldeVex.Windows.Utilities
{
  public class RegistryEntry
  {
    private const string s_software           = @"Software\";
    private const string s_application        = @"Application\";

    public     string m_registryPath;
    private    string m_application           = null;
    /// <summary>
    /// Concatenated without a separator, so a company passed to the constructor must end with a
    /// backslash, as this default does.
    /// </summary>
    private    string m_company               = @"Sample&Soft\";

    public RegistryEntry(string application)
    {
      m_application = application;
      m_registryPath = s_software + m_company + s_application + m_application;
    }

    public RegistryEntry(string company, string application)
    {
      m_company = company;
      m_application = application;
      // For company "Co\" and application "Editor" the path becomes
      // "Software\Co\Application\Editor".
      m_registryPath = s_software + m_company + s_application + m_application;
    }

    public void Delete()
    {
      try
      {
        // With false, a missing key raises no error. A key that still has subkeys makes
        // DeleteSubKey throw, which is swallowed here.
        Registry.CurrentUser.DeleteSubKey(m_registryPath, false);
      }
      catch
      {
      }
    }

    public void Delete(string entryKey)
    {
      try
      {
        string regPath = Key(ref entryKey);
        Registry.CurrentUser.DeleteSubKey(regPath + "\\" + entryKey, false);
      }
      catch
      {
      }
    }

    public void DeleteSubkey(string entryKey)
    {
      try
      {
        string regPath = Key(ref entryKey);
        regPath += System.IO.Path.DirectorySeparatorChar + entryKey;
        // Removes the named subkey together with everything beneath it.
        Registry.CurrentUser.DeleteSubKeyTree(regPath);
      }
      catch
      {
      }
    }

    public void DeleteValue(string entryKey)
    {
      try
      {
        string regPath = Key(ref entryKey);
        RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
        if (key != null) key.DeleteValue(entryKey, false);
      }
      catch
      {
      }
    }

    public void SetValue(string entryKey, object entryValue)
    {
      try
      {
        string regPath = Key(ref entryKey);
        RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
        // Creates the key path on demand. The registry value type is chosen by
        // RegistryKey.SetValue from the object's runtime type.
        if (key == null) key = Registry.CurrentUser.CreateSubKey(regPath);
        using (key) key.SetValue(entryKey, entryValue);
      }
      catch
      {
      }
    }

    public bool GetValue(string entryKey, bool defaultValue)
    {
      try
      {
        // A stored value that cannot be converted falls back to defaultValue.
        return Convert.ToBoolean(GetValue(entryKey, (object)defaultValue));
      }
      catch
      {
      }
      return defaultValue;
    }

    public int GetValue(string entryKey, int defaultValue)
    {
      try
      {
        return Convert.ToInt32(GetValue(entryKey, (object)defaultValue));
      }
      catch
      {
      }
      return defaultValue;
    }

    public double GetValue(string entryKey, double defaultValue)
    {
      // Has no catch of its own, so a stored value that cannot be converted to double throws to
      // the caller.
      return Convert.ToDouble(GetValue(entryKey, (object)defaultValue));
    }

    public string   GetValue(string entryKey, string defaultValue)
    {
      return Convert.ToString(GetValue(entryKey, (object)defaultValue));
    }

    public object GetValue(string entryKey, object defaultValue)
    {
      try
      {
        string regPath = Key(ref entryKey);
        // A missing key or value returns defaultValue.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, false))
          if (key != null) return key.GetValue(entryKey, defaultValue);
      }
      catch
      {
      }
      return defaultValue;
    }

    /// <summary>
    /// Lists the names of the child keys of entryKey's own subkey, not of the key that holds it.
    /// </summary>
    public  string[] GetSubKeyList(string entryKey, string[] defaultValueArr)
    {
      try
      {
        string regPath = Key(ref entryKey);
        regPath += System.IO.Path.DirectorySeparatorChar + entryKey;
        RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, false);
        if (key != null) return key.GetSubKeyNames();
      }
      catch
      {
      }
      return defaultValueArr;
    }

    public  string[] GetSubValueList(string entryKey, string[] defaultValueArr)
    {
      try
      {
        string regPath = Key(ref entryKey);
        regPath += System.IO.Path.DirectorySeparatorChar + entryKey;
        RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, false);
        if (key != null) return key.GetValueNames();
      }
      catch
      {
      }
      return defaultValueArr;
    }

    /// <summary>
    /// For each CLSID key that has an "Implemented Categories" child named exactly
    /// implementedCategoriesGuid (compared case-sensitively), adds a Pair. The Pair holds the key's
    /// full path from ToString and the data of its first listed value.
    /// </summary>
    public static ArrayList FindClassIdsWithImplementedCategorie(string implementedCategoriesGuid)
    {
      ArrayList arrayList = new ArrayList();

      RegistryKey classesRoot = Registry.ClassesRoot.OpenSubKey("CLSID");
      foreach (string subName1 in classesRoot.GetSubKeyNames())
      {
        RegistryKey subKey1 = classesRoot.OpenSubKey(subName1);

        RegistryKey subKey2 = (subKey1 == null) ? null : subKey1.OpenSubKey("Implemented Categories");

        if (subKey2 != null)
        {
          string[] subNameArr2 = subKey2.GetSubKeyNames();
          
          foreach (string subName2 in subNameArr2)
            if (subName2 == implementedCategoriesGuid)
            {
              string[] propNameArr = subKey1.GetValueNames();
              if (propNameArr != null && propNameArr.Length > 0)
                arrayList.Add(new SoldeVex.Utilities.Pair(subKey1.ToString(), subKey1.GetValue(propNameArr[0])));
            }
          subKey2.Close();
        }
        if (subKey1 != null) subKey1.Close();
      }
      classesRoot.Close();

      return arrayList;
    }

    /// <summary>
    /// Example: "Window\Main\Width" gives the base path plus "\Window\Main" and sets entryKey to
    /// "Width". A key without backslashes leaves the path unchanged.
    /// </summary>
    private string  Key(ref string entryKey)
    {
      string      regPath = m_registryPath;
      
      string[] items = entryKey.Split("\\".ToCharArray()); 
      int i = 0;
      for(; i < items.Length - 1; i++) 
        regPath += "\\" + items[i];
      entryKey  = items[i];

      return regPath;
    }
  }
}
