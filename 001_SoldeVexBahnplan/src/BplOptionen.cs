/*
 * Holds a set of float, int, bool and string-list settings that are stored per destination under
 * registry keys, each built by formatting the destination into a key template. The constructor
 * loads each value and falls back to the field's initial value when nothing is stored. The setters
 * store a value and raise the change flag only when the new value differs, and SaveOptions writes
 * every value back. Static helpers read and write a few settings that are not tied to a
 * destination: the config path, the open-on-startup flag and the recent file name.
 */
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;
using System;
using System.IO;

namespace SoldeVex.Bahnplan
{
	public class BplOptionen
	{
		/// <summary>
		/// Substituted for {0} in every per-destination key template; it is fixed at construction,
		/// so SaveOptions writes to the same keys the constructor read from.
		/// </summary>
		private readonly string m_destination;

		/// <summary>
		/// The initial values of these fields are the defaults: the constructor passes each one as
		/// the fallback to GetValue, so a key with no stored value keeps it.
		/// </summary>
		private float m_flLinienfaktor = 1f;
		private float m_flSchriftfaktorGleisnummern = 1f;
		private float m_flSchriftfaktorObjekte = 1f;
		private bool m_fGleiseSchriftSerifen = false;
		private int m_iGleiseSchriftSize = 10;
		private bool m_fObjekteSchriftSerifen = false;
		private int m_iObjekteSchriftSize = 10;
		private int m_iObjektteileSchriftSize = 7;
		private int m_iGleisAlsBildAnzeigenAb = 10;
		private int m_iGleisnummernAnzeigenAb = 20;
		private int m_iGleisnummernZusatzAb = 8;
		private int m_iGleisnummernKurznameBis = 5;
		private int m_iGleistangenteAnzeigenAb = 7;
		private bool m_fObjektnamenAnzeigen = true;
		private int m_iObjektnamenAnzeigenAb = 15;
		private bool m_fObjektteilnamenAnzeigen = true;
		private int m_iObjektteilnamenAnzeigenAb = 10;
		private bool m_fObjektpunkteAnzeigen = true;
		private int m_iObjektpunkteAnzeigenAb = 3;
		private bool m_fBemaßungAnzeigen = false;
		private int m_iBemaßungAnzeigenAb = 3;
		/// <summary>
		/// Stays null unless a stored comma-separated value is found; an empty list is never stored
		/// (SaveOptions deletes the value instead), so after a reload it comes back as null, not as
		/// an empty array.
		/// </summary>
		private string[] m_slObjektartenNichtAnzeigen = null;

		private readonly RegistryEntry m_registryEntry = Bahnplan.RegistryEntry;
		/// <summary>
		/// Change flag: false after loading and set by any setter that receives a different value;
		/// no member of this class resets it, SaveOptions included.
		/// </summary>
		private bool m_fChanges = false;

		/// <summary>
		/// Each setting is read with a key built from its template and the destination, e.g.
		/// destination "X" turns the Linienfaktor template into Optionen\X\Linienfaktor. Loading
		/// assigns the fields directly and bypasses the setters, so HasChanges stays false.
		/// </summary>
		public BplOptionen(string destination)
		{
			m_registryEntry = Bahnplan.RegistryEntry;

			m_destination = destination;

			// The float settings are passed to GetValue as double and the result is narrowed back
			// to float.
			m_flLinienfaktor =
				(float)m_registryEntry.GetValue(string.Format(s_regLinienfaktor, destination), (double)m_flLinienfaktor);
			m_flSchriftfaktorGleisnummern =
				(float)m_registryEntry.GetValue(string.Format(s_regSchriftfaktorGleisnummern, destination), (double)m_flSchriftfaktorGleisnummern);
			m_flSchriftfaktorObjekte =
				(float)m_registryEntry.GetValue(string.Format(s_regSchriftfaktorObjekte, destination), (double)m_flSchriftfaktorObjekte);
			m_fGleiseSchriftSerifen =
				m_registryEntry.GetValue(string.Format(s_regGleiseSchriftSerifen, destination), m_fGleiseSchriftSerifen);
			m_iGleiseSchriftSize =
				m_registryEntry.GetValue(string.Format(s_regGleiseSchriftSize, destination), m_iGleiseSchriftSize);
			m_fObjekteSchriftSerifen =
				m_registryEntry.GetValue(string.Format(s_regObjekteSchriftSerifen, destination), m_fObjekteSchriftSerifen);
			m_iObjekteSchriftSize =
				m_registryEntry.GetValue(string.Format(s_regObjekteSchriftSize, destination), m_iObjekteSchriftSize);
			m_iObjektteileSchriftSize =
				m_registryEntry.GetValue(string.Format(s_regObjektteileSchriftSize, destination), m_iObjektteileSchriftSize);
			m_iGleisAlsBildAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regGleisAlsBildAnzeigenAb, destination), m_iGleisAlsBildAnzeigenAb);
			m_iGleisnummernAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regGleisnummernAnzeigenAb, destination), m_iGleisnummernAnzeigenAb);
			m_iGleisnummernZusatzAb =
				m_registryEntry.GetValue(string.Format(s_regGleisnummernZusatzAb, destination), m_iGleisnummernZusatzAb);
			m_iGleisnummernKurznameBis =
				m_registryEntry.GetValue(string.Format(s_regGleisnummernKurznameBis, destination), m_iGleisnummernKurznameBis);
			m_iGleistangenteAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regGleistangenteAnzeigenAb, destination), m_iGleistangenteAnzeigenAb);
			m_fObjektnamenAnzeigen =
				m_registryEntry.GetValue(string.Format(s_regObjektnamenAnzeigen, destination), m_fObjektnamenAnzeigen);
			m_iObjektnamenAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regObjektnamenAnzeigenAb, destination), m_iObjektnamenAnzeigenAb);
			m_fObjektteilnamenAnzeigen =
				m_registryEntry.GetValue(string.Format(s_regObjektteilnamenAnzeigen, destination), m_fObjektteilnamenAnzeigen);
			m_iObjektteilnamenAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regObjektteilnamenAnzeigenAb, destination), m_iObjektteilnamenAnzeigenAb);
			m_fObjektpunkteAnzeigen =
				m_registryEntry.GetValue(string.Format(s_regObjektpunkteAnzeigen, destination), m_fObjektpunkteAnzeigen);
			m_iObjektpunkteAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regObjektpunkteAnzeigenAb, destination), m_iObjektpunkteAnzeigenAb);
			m_fBemaßungAnzeigen =
				m_registryEntry.GetValue(string.Format(s_regBemaßungAnzeigen, destination), m_fBemaßungAnzeigen);
			m_iBemaßungAnzeigenAb =
				m_registryEntry.GetValue(string.Format(s_regBemaßungAnzeigenAb, destination), m_iBemaßungAnzeigenAb);
			// The field is still null here, so the fallback is null; only a stored string that
			// ToNull does not turn into null replaces it, split at commas, e.g. "A,B" gives the
			// list {"A", "B"}.
			string str = m_slObjektartenNichtAnzeigen == null ? null : string.Join(",", m_slObjektartenNichtAnzeigen);
			if ((str = m_registryEntry.GetValue(string.Format(s_regObjektartenNichtAnzeigen, destination), str).ToNull()) != null)
				m_slObjektartenNichtAnzeigen = str.Split(',');
		}

		/// <summary>
		/// Writes every setting under the destination's keys, changed or not, and returns without
		/// writing when there is no registry entry. The change flag is left as it is, so HasChanges
		/// still reads true after a save.
		/// </summary>
		public void SaveOptions()
		{
			if (m_registryEntry == null)
				return;

			m_registryEntry.SetValue(string.Format(s_regLinienfaktor, m_destination), m_flLinienfaktor);
			m_registryEntry.SetValue(string.Format(s_regSchriftfaktorGleisnummern, m_destination), m_flSchriftfaktorGleisnummern);
			m_registryEntry.SetValue(string.Format(s_regSchriftfaktorObjekte, m_destination), m_flSchriftfaktorObjekte);
			m_registryEntry.SetValue(string.Format(s_regGleiseSchriftSerifen, m_destination), m_fGleiseSchriftSerifen);
			m_registryEntry.SetValue(string.Format(s_regGleiseSchriftSize, m_destination), m_iGleiseSchriftSize);
			m_registryEntry.SetValue(string.Format(s_regObjekteSchriftSerifen, m_destination), m_fObjekteSchriftSerifen);
			m_registryEntry.SetValue(string.Format(s_regObjekteSchriftSize, m_destination), m_iObjekteSchriftSize);
			m_registryEntry.SetValue(string.Format(s_regObjektteileSchriftSize, m_destination), m_iObjektteileSchriftSize);
			m_registryEntry.SetValue(string.Format(s_regGleisAlsBildAnzeigenAb, m_destination), m_iGleisAlsBildAnzeigenAb);
			m_registryEntry.SetValue(string.Format(s_regGleisnummernAnzeigenAb, m_destination), m_iGleisnummernAnzeigenAb);
			m_registryEntry.SetValue(string.Format(s_regGleisnummernZusatzAb, m_destination), m_iGleisnummernZusatzAb);
			m_registryEntry.SetValue(string.Format(s_regGleisnummernKurznameBis, m_destination), m_iGleisnummernKurznameBis);
			m_registryEntry.SetValue(string.Format(s_regGleistangenteAnzeigenAb, m_destination), m_iGleistangenteAnzeigenAb);
			m_registryEntry.SetValue(string.Format(s_regObjektnamenAnzeigen, m_destination), m_fObjektnamenAnzeigen);
			m_registryEntry.SetValue(string.Format(s_regObjektteilnamenAnzeigen, m_destination), m_fObjektteilnamenAnzeigen);
			m_registryEntry.SetValue(string.Format(s_regObjektpunkteAnzeigen, m_destination), m_fObjektpunkteAnzeigen);
			m_registryEntry.SetValue(string.Format(s_regObjektnamenAnzeigenAb, m_destination), m_iObjektnamenAnzeigenAb);
			m_registryEntry.SetValue(string.Format(s_regObjektteilnamenAnzeigenAb, m_destination), m_iObjektteilnamenAnzeigenAb);
			m_registryEntry.SetValue(string.Format(s_regObjektpunkteAnzeigenAb, m_destination), m_iObjektpunkteAnzeigenAb);
			m_registryEntry.SetValue(string.Format(s_regBemaßungAnzeigen, m_destination), m_fBemaßungAnzeigen);
			m_registryEntry.SetValue(string.Format(s_regBemaßungAnzeigenAb, m_destination), m_iBemaßungAnzeigenAb);
			// A null or empty list removes the stored value instead of writing an empty string, so
			// the next load falls back to null. Otherwise the list is joined with commas, the
			// separator the constructor splits on, so an entry that itself contains a comma comes
			// back as several entries.
			if (m_slObjektartenNichtAnzeigen == null || m_slObjektartenNichtAnzeigen.Length == 0)
				m_registryEntry.DeleteValue(string.Format(s_regObjektartenNichtAnzeigen, m_destination));
			else
				m_registryEntry.SetValue(string.Format(s_regObjektartenNichtAnzeigen, m_destination), string.Join(",", m_slObjektartenNichtAnzeigen));
		}

		/// <summary>
		/// True once any setter has stored a different value since this object was created.
		/// </summary>
		public bool HasChanges { get { return m_fChanges; } }

		/// <summary>
		/// Every setter follows one pattern: compare with the current value, and only on a
		/// difference store it and set the change flag, so assigning the same value leaves
		/// HasChanges untouched. The float comparison is exact, so 1.0f against 1.0000001f counts
		/// as a change.
		/// </summary>
		public float Linienfaktor
		{
			get
			{
				return m_flLinienfaktor;
			}
			set
			{
				if (value != m_flLinienfaktor)
				{
					m_flLinienfaktor = value;
					m_fChanges = true;
				}
			}
		}

		public float SchriftfaktorGleisnummern
		{
			get
			{
				return m_flSchriftfaktorGleisnummern;
			}
			set
			{
				if (value != m_flSchriftfaktorGleisnummern)
				{
					m_flSchriftfaktorGleisnummern = value;
					m_fChanges = true;
				}
			}
		}

		public float SchriftfaktorObjekte
		{
			get
			{
				return m_flSchriftfaktorObjekte;
			}
			set
			{
				if (value != m_flSchriftfaktorObjekte)
				{
					m_flSchriftfaktorObjekte = value;
					m_fChanges = true;
				}
			}
		}

		public bool GleiseSchriftSerifen
		{
			get
			{
				return m_fGleiseSchriftSerifen;
			}
			set
			{
				if (m_fGleiseSchriftSerifen != value)
				{
					m_fGleiseSchriftSerifen = value;
					m_fChanges = true;
				}
			}
		}

		public int GleiseSchriftSize
		{
			get
			{
				return m_iGleiseSchriftSize;
			}
			set
			{
				if (m_iGleiseSchriftSize != value)
				{
					m_iGleiseSchriftSize = value;
					m_fChanges = true;
				}
			}
		}

		public bool ObjekteSchriftSerifen
		{
			get
			{
				return m_fObjekteSchriftSerifen;
			}
			set
			{
				if (m_fObjekteSchriftSerifen != value)
				{
					m_fObjekteSchriftSerifen = value;
					m_fChanges = true;
				}
			}
		}

		public int ObjekteSchriftSize
		{
			get
			{
				return m_iObjekteSchriftSize;
			}
			set
			{
				if (m_iObjekteSchriftSize != value)
				{
					m_iObjekteSchriftSize = value;
					m_fChanges = true;
				}
			}
		}

		public int ObjektteileSchriftSize
		{
			get
			{
				return m_iObjektteileSchriftSize;
			}
			set
			{
				if (m_iObjektteileSchriftSize != value)
				{
					m_iObjektteileSchriftSize = value;
					m_fChanges = true;
				}
			}
		}

		public int GleisAlsBildAnzeigenAb
		{
			get
			{
				return m_iGleisAlsBildAnzeigenAb;
			}
			set
			{
				if (value != m_iGleisAlsBildAnzeigenAb)
				{
					m_iGleisAlsBildAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		public int GleisnummernAnzeigenAb
		{
			get
			{
				return m_iGleisnummernAnzeigenAb;
			}
			set
			{
				if (value != m_iGleisnummernAnzeigenAb)
				{
					m_iGleisnummernAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		public int GleisnummernZusatzAb
		{
			get
			{
				return m_iGleisnummernZusatzAb;
			}
			set
			{
				if (value != m_iGleisnummernZusatzAb)
				{
					m_iGleisnummernZusatzAb = value;
					m_fChanges = true;
				}
			}
		}

		public int GleisnummernKurznameBis
		{
			get
			{
				return m_iGleisnummernKurznameBis;
			}
			set
			{
				if (value != m_iGleisnummernKurznameBis)
				{
					m_iGleisnummernKurznameBis = value;
					m_fChanges = true;
				}
			}
		}

		public int GleistangenteAnzeigenAb
		{
			get
			{
				return m_iGleistangenteAnzeigenAb;
			}
			set
			{
				if (value != m_iGleistangenteAnzeigenAb)
				{
					m_iGleistangenteAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		public bool ObjektnamenAnzeigen
		{
			get
			{
				return m_fObjektnamenAnzeigen;
			}
			set
			{
				if (m_fObjektnamenAnzeigen != value)
				{
					m_fObjektnamenAnzeigen = value;
					m_fChanges = true;
				}
			}
		}

		public bool ObjektteilnamenAnzeigen
		{
			get
			{
				return m_fObjektteilnamenAnzeigen;
			}
			set
			{
				if (m_fObjektteilnamenAnzeigen != value)
				{
					m_fObjektteilnamenAnzeigen = value;
					m_fChanges = true;
				}
			}
		}

		public bool ObjektpunkteAnzeigen
		{
			get
			{
				return m_fObjektpunkteAnzeigen;
			}
			set
			{
				if (m_fObjektpunkteAnzeigen != value)
				{
					m_fObjektpunkteAnzeigen = value;
					m_fChanges = true;
				}
			}
		}

		public int ObjektnamenAnzeigenAb
		{
			get
			{
				return m_iObjektnamenAnzeigenAb;
			}
			set
			{
				if (m_iObjektnamenAnzeigenAb != value)
				{
					m_iObjektnamenAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		public int ObjektteilnamenAnzeigenAb
		{
			get
			{
				return m_iObjektteilnamenAnzeigenAb;
			}
			set
			{
				if (m_iObjektteilnamenAnzeigenAb != value)
				{
					m_iObjektteilnamenAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		public int ObjektpunkteAnzeigenAb
		{
			get
			{
				return m_iObjektpunkteAnzeigenAb;
			}
			set
			{
				if (m_iObjektpunkteAnzeigenAb != value)
				{
					m_iObjektpunkteAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		public bool BemaßungAnzeigen
		{
			get
			{
				return m_fBemaßungAnzeigen;
			}
			set
			{
				if (m_fBemaßungAnzeigen != value)
				{
					m_fBemaßungAnzeigen = value;
					m_fChanges = true;
				}
			}
		}

		public int BemaßungAnzeigenAb
		{
			get
			{
				return m_iBemaßungAnzeigenAb;
			}
			set
			{
				if (m_iBemaßungAnzeigenAb != value)
				{
					m_iBemaßungAnzeigenAb = value;
					m_fChanges = true;
				}
			}
		}

		/// <summary>
		/// The getter hands out the stored array itself, not a copy.
		/// </summary>
		public string[] ObjektartenNichtAnzeigen
		{
			get
			{
				return m_slObjektartenNichtAnzeigen;
			}
			set
			{
				// The setter keeps the caller's array reference, so editing its elements
				// afterwards changes the setting without setting the change flag; only assigning
				// an array that StringArraysEqual judges different marks a change.
				if (!m_slObjektartenNichtAnzeigen.StringArraysEqual(value))
				{
					m_slObjektartenNichtAnzeigen = value;
					m_fChanges = true;
				}
			}
		}

		/// <summary>
		/// Resolves the config directory in a fixed order: the registry value (a top-level key, not
		/// under Optionen\), then the BAHNPLAN_CONFIG environment variable, then a Bahnplan folder
		/// under the common application data folder, and last the directory of the executing
		/// assembly. The first two sources are returned without checking that the directory exists.
		/// </summary>
		public static string GetBahnplanConfigPath(RegistryEntry registryEntry)
		{
			string path = registryEntry.GetValue(s_regBahnplanConfigPath, (string)null).ToNull();
			if (path == null)
			{
				path = Environment.GetEnvironmentVariable("BAHNPLAN_CONFIG");
				if (path == null)
				{
					path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
					if (path != null && Directory.Exists(path))
						path = Path.Combine(path, "Bahnplan");
					// Bahnplan is appended only when the common folder exists, and this check then
					// requires the combined folder to exist as well, so a common folder without a
					// Bahnplan subfolder still falls through to the assembly directory.
					if (path == null || !Directory.Exists(path))
					{
						System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
						path = Path.GetDirectoryName(assembly.Location);
					}
				}
			}
			return path;
		}

		/// <summary>
		/// Writes the top-level key that GetBahnplanConfigPath reads first, so a value stored here
		/// takes precedence over the environment variable and both folder fallbacks, as long as
		/// ToNull does not turn it into null.
		/// </summary>
		public static void SetBahnplanConfigPath(RegistryEntry registryEntry, string bahnplanConfigPath)
		{
			registryEntry.SetValue(s_regBahnplanConfigPath, bahnplanConfigPath);
		}

		/// <summary>
		/// Reads a global flag under Optionen\ with no destination; the parameter serves as the
		/// fallback when nothing is stored.
		/// </summary>
		public static bool GetOpenFileOnStartup(RegistryEntry registryEntry, bool fOpenFileOnStartup = false)
		{
			return registryEntry.GetValue(s_regOpenFileOnStartup, fOpenFileOnStartup);
		}

		public static void SetOpenFileOnStartup(RegistryEntry registryEntry, bool fOpenFileOnStartup)
		{
			registryEntry.SetValue(s_regOpenFileOnStartup, fOpenFileOnStartup);
		}

		/// <summary>
		/// Unlike GetBahnplanConfigPath, the stored name is returned without passing through
		/// ToNull.
		/// </summary>
		public static string GetRecentFilename(RegistryEntry registryEntry)
		{
			return registryEntry.GetValue(s_regRecentFilename, (string)null);
		}

		public static void SetRecentFilename(RegistryEntry registryEntry, string recentFilename)
		{
			registryEntry.SetValue(s_regRecentFilename, recentFilename);
		}

		/// <summary>
		/// Static readonly initializers run in textual order, so s_regRoot must stay above the
		/// templates that concatenate it; moved below them, it would still be null there and the
		/// keys would lose their Optionen\ prefix.
		/// </summary>
		private static readonly string s_regRoot = @"Optionen\";
		private static readonly string s_regBahnplanConfigPath = "Bahnplan Config Path";
		private static readonly string s_regOpenFileOnStartup = s_regRoot + "Open on startup";
		private static readonly string s_regRecentFilename = s_regRoot + "Recent filename";
		/// <summary>
		/// Templates with {0} receive the destination through string.Format in both the constructor
		/// and SaveOptions. These strings are the stored key names: editing one orphans previously
		/// saved values and the default comes back.
		/// </summary>
		private static readonly string s_regLinienfaktor = s_regRoot + @"{0}\Linienfaktor";
		private static readonly string s_regSchriftfaktorGleisnummern = s_regRoot + @"{0}\Schriftfaktor Gleisnummern";
		private static readonly string s_regSchriftfaktorObjekte = s_regRoot + @"{0}\Schriftfaktor Objekte";
		private static readonly string s_regGleiseSchriftSerifen = s_regRoot + @"{0}\Gleiseschrift Serifen";
		private static readonly string s_regGleiseSchriftSize = s_regRoot + @"{0}\Gleiseschrift Size";
		private static readonly string s_regObjekteSchriftSerifen = s_regRoot + @"{0}\Objekteschrift Serifen";
		private static readonly string s_regObjekteSchriftSize = s_regRoot + @"{0}\Objekteschrift Size";
		private static readonly string s_regObjektteileSchriftSize = s_regRoot + @"{0}\Objektteileschrift Size";
		private static readonly string s_regGleisAlsBildAnzeigenAb = s_regRoot + @"{0}\Gleis als Bild anzeigen ab";
		private static readonly string s_regGleisnummernAnzeigenAb = s_regRoot + @"{0}\GleisnummernAnzeigenAb";
		private static readonly string s_regGleisnummernZusatzAb = s_regRoot + @"{0}\GleisnummernZusatzAb";
		private static readonly string s_regGleisnummernKurznameBis = s_regRoot + @"{0}\GleisnummernKurznameBis";
		private static readonly string s_regGleistangenteAnzeigenAb = s_regRoot + @"{0}\GleistangenteAnzeigenAb";
		private static readonly string s_regObjektnamenAnzeigen = s_regRoot + @"{0}\Objektnamen anzeigen";
		private static readonly string s_regObjektnamenAnzeigenAb = s_regRoot + @"{0}\Objektnamen anzeigen ab";
		private static readonly string s_regObjektteilnamenAnzeigen = s_regRoot + @"{0}\Objektteilnamen anzeigen";
		/// <summary>
		/// The key text reads Objektteile, not Objektteilnamen; it has to stay as it is to keep
		/// finding values already stored under it.
		/// </summary>
		private static readonly string s_regObjektteilnamenAnzeigenAb = s_regRoot + @"{0}\Objektteile anzeigen ab";
		private static readonly string s_regObjektpunkteAnzeigen = s_regRoot + @"{0}\Objektpunkte anzeigen";
		private static readonly string s_regObjektpunkteAnzeigenAb = s_regRoot + @"{0}\Objektpunkte anzeigen ab";
		private static readonly string s_regBemaßungAnzeigen = s_regRoot + @"{0}\Bemaßung anzeigen";
		private static readonly string s_regBemaßungAnzeigenAb = s_regRoot + @"{0}\Bemaßung anzeigen ab";
		private static readonly string s_regObjektartenNichtAnzeigen = s_regRoot + @"{0}\Objektarten nicht anzeigen";
	}
}
