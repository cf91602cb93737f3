/*
 * Loads a track image from disk once, at construction, and pairs it with an array of image points.
 * The image folder is a "Gleise" directory beside the running assembly, worked out once in the
 * static constructor. Each file is looked up in a subfolder named by the first character of its
 * filename, so "W12.png" resolves to Gleise/W/W12.png.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SoldeVex.Bahnplan
{
    public class BplBildTyp
    {
        private readonly string m_filename;
        private readonly Image m_image;
        private PointF[] m_bplBildpunkte;
        private static readonly string s_directory;
        static BplBildTyp()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            s_directory = Path.Combine(Path.GetDirectoryName(assembly.Location), "Gleise");
        }

        public BplBildTyp(string filename, PointF[] bplBildpunkte)
        {
            // The subfolder is the filename's first character, so an empty filename makes
            // Substring throw before the existence check runs.
            string verzeichnis = filename.Substring(0, 1);
            m_filename = filename;
            string pfad = Path.Combine(Path.Combine(s_directory, verzeichnis), filename);
            // A missing file is reported with its full path before Image.FromFile is tried.
            if (!File.Exists(pfad)) throw new Exception("Die Datei \"" + pfad + "\" existiert nicht.");
            m_image = Image.FromFile(pfad);
            m_bplBildpunkte = bplBildpunkte;
        }

        public string Filename { get => m_filename; }
        public Image Image { get => m_image; }
        public PointF[] Bildpunkte { get => m_bplBildpunkte; set => m_bplBildpunkte = value; }
        public static string Gleiseverzeichnis { get => s_directory; }
    }
}
