using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using log4net;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
    /// <summary>
    /// Application-wide services: the registry root of the application, the wait cursor and the loaded
    /// track catalogue.
    /// </summary>
    public static class Bahnplan
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by the program before the first control is built; BplOptionen reads it in its constructor.
        /// </summary>
        public static RegistryEntry RegistryEntry { get; set; }

        /// <summary>
        /// The track groups of the loaded catalogue, in the order of the palette tabs.
        /// </summary>
        public static BplGleisgruppe[] Gleisgruppen { get; set; } = new BplGleisgruppe[0];

        /// <summary>
        /// Loads one track group from each configuration file "Gleisgruppe*.xml" in the folder, in the order
        /// of the file names (the order of the palette tabs M, C, K), and makes them the catalogue of
        /// GetGleistyp. A file holds /Bahnplan/Gleise/Gleisgruppe with the attributes Marke, Name, Ziffern,
        /// Titel, Bezeichnung and Kurz (1-based character positions, "3,4,5") and one "Gleis" child per type.
        /// </summary>
        public static BplGleisgruppe[] LoadGleisgruppen(string path)
        {
            string[] filenames = Directory.GetFiles(path, "Gleisgruppe*.xml");
            Array.Sort(filenames, StringComparer.Ordinal);
            List<BplGleisgruppe> gleisgruppen = new List<BplGleisgruppe>();
            foreach (string filename in filenames)
            {
                XmlDocument document = new XmlDocument();
                document.Load(filename);
                XmlNode gleisgruppeNode = document.SelectSingleNode("/Bahnplan/Gleise/Gleisgruppe");
                if (gleisgruppeNode == null)
                    throw new Exception("Die Datei \"" + filename + "\" enthält keine Gleisgruppe.");
                XmlAttributeCollection attributes = gleisgruppeNode.Attributes;
                BplGleisgruppe bplGleisgruppe = new BplGleisgruppe(filename, attributes["Marke"]?.Value, attributes["Name"]?.Value,
                    attributes["Ziffern"]?.Value.ToInt32(0) ?? 0, attributes["Titel"]?.Value, attributes["Bezeichnung"]?.Value,
                    Str.ToIntArray(attributes["Kurz"]?.Value, ','));
                List<BplGleisTyp> bplGleisTypen = new List<BplGleisTyp>();
                foreach (XmlNode gleisNode in gleisgruppeNode.SelectNodes("Gleis"))
                {
                    BplGleisTyp bplGleisTyp = BplGleisTyp.Create(bplGleisgruppe, gleisNode.OuterXml);
                    if (bplGleisTyp != null)
                        bplGleisTypen.Add(bplGleisTyp);
                    else
                        log.Warn("Gleistyp übergangen (" + filename + "): " + gleisNode.OuterXml);
                }
                bplGleisgruppe.BplGleisTypen = bplGleisTypen.ToArray();
                gleisgruppen.Add(bplGleisgruppe);
            }
            Gleisgruppen = gleisgruppen.ToArray();
            return Gleisgruppen;
        }

        /// <summary>
        /// Moves a dialog to the position that SavePosition stored as "Left,Top" under the name; without one
        /// the start position stays.
        /// </summary>
        public static void LoadPosition(Form form, RegistryEntry registryEntry, string name)
        {
            string[] v = registryEntry?.GetValue(name, "").Split(',');
            if (v?.Length == 2)
                form.Location = new Point(Str.ToInt32(v[0], form.Left), Str.ToInt32(v[1], form.Top));
        }

        public static void SavePosition(Form form, RegistryEntry registryEntry, string name)
        {
            registryEntry?.SetValue(name, form.Left + "," + form.Top);
        }

        public static void WaitCursorOn()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void WaitCursorOff()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Finds the track type with this number and addition (null: none) in the loaded catalogue, or null.
        /// </summary>
        public static BplGleisTyp GetGleistyp(string nummer, string zusatz)
        {
            foreach (BplGleisgruppe bplGleisgruppe in Gleisgruppen)
                foreach (BplGleisTyp bplGleisTyp in bplGleisgruppe.BplGleisTypen)
                    if (bplGleisTyp.Nummer == nummer && bplGleisTyp.Zusatz == zusatz)
                        return bplGleisTyp;
            return null;
        }
    }
}
