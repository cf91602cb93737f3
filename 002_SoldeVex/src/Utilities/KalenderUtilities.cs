/*
 * Builds the list of public holidays for one year, together with a lookup from a dd.MM.yyyy date
 * to its entry. Everything is computed in the constructor. The Easter day comes from Osterformel,
 * and Good Friday, Easter Monday and three later holidays are derived from it. Fixed dates are
 * added as well. GetFeiertag then answers queries from the hashtable.
 */
using SoldeVex.Utilities;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace SoldeVex.Utilities
{
	public class KalenderUtilities
	{
	}

	public class KalenderFeiertage
	{
		public KalenderFeiertage(int jahr)
			: this(jahr, "NRW")
		{
		}

		/// <summary>
		/// Entries have the form "dd.MM.yyyy Name", for example "01.01.2024 Neujahr".
		/// </summary>
		List<string> m_listOfFeiertage = new List<string>();
		private Hashtable m_hashtableFeiertage = new Hashtable();

		private int m_jahr = -1;
		string m_ostern = null;
		string m_format = "{0:D2}.{1:D2}.{2} {3}";
		static readonly string s_datum = "dd.MM.yyyy";
		
		public KalenderFeiertage(int jahr, string region)
		{
			try
			{
				m_listOfFeiertage.Add(string.Format(m_format, 1, 1, jahr, "Neujahr"));

				int monatOstern = 3, monatKarfreitag = 3, monatOstermontag = 3;
				// Osterformel counts days from 1 March, so a result above 31 falls in April. For
				// 2024 it returns 31, so Easter is 31.03, Good Friday 29.03 and Easter Monday day
				// 32, which becomes 01.04.
				int tagOstern = Osterformel(jahr);
				int karfreitag = tagOstern - 2;
				int ostermontag = tagOstern + 1;

				if (tagOstern > 31)
				{
					tagOstern -= 31;
					monatOstern++;
				}

				m_ostern = string.Format(m_format, tagOstern, monatOstern, jahr, "Ostern");

				if (karfreitag > 31)
				{
					karfreitag -= 31;
					monatKarfreitag++;
				}

				m_listOfFeiertage.Add(string.Format(m_format, karfreitag, monatKarfreitag, jahr, "Karfreitag"));

				if (ostermontag > 31)
				{
					ostermontag -= 31;
					monatOstermontag++;
				}

				m_listOfFeiertage.Add(string.Format(m_format, ostermontag, monatOstermontag, jahr, "Ostermontag"));
				m_listOfFeiertage.Add(string.Format(m_format, 1, 5, jahr, "Tag der Arbeit"));

				DateTime dtmOstern;

				// The dd.MM.yyyy text is parsed and written in that fixed form, whatever the current
				// culture, so the lookup keys match those GetFeiertag builds.
				if (DateTime.TryParseExact(m_ostern.Split(' ')[0], s_datum, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtmOstern))
				{
					// Ascension, Whit Monday and Corpus Christi fall 39, 50 and 60 days after
					// Easter; for 2024 Ascension is 09.05.2024.
					m_listOfFeiertage.Add(dtmOstern.AddDays(39).ToString(s_datum, CultureInfo.InvariantCulture) + " Christi Himmelfahrt");
					m_listOfFeiertage.Add(dtmOstern.AddDays(50).ToString(s_datum, CultureInfo.InvariantCulture) + " Pfingstmontag");
					m_listOfFeiertage.Add(dtmOstern.AddDays(60).ToString(s_datum, CultureInfo.InvariantCulture) + " Fronleichnam");

					m_listOfFeiertage.Add(string.Format(m_format, 3, 10, jahr, "Tag der deutschen Einheit"));
					m_listOfFeiertage.Add(string.Format(m_format, 1, 11, jahr, "Allerheiligen"));
					m_listOfFeiertage.Add(string.Format(m_format, 25, 12, jahr, "1. Weihnachtstag"));
					m_listOfFeiertage.Add(string.Format(m_format, 26, 12, jahr, "2. Weihnachtstag"));

					// The key is the date part alone; if two entries shared a date, the later one
					// would replace the earlier in the hashtable while the list would keep both.
					foreach(string feiertag in m_listOfFeiertage)
						m_hashtableFeiertage[feiertag.Split(' ')[0]] = feiertag;

					// Jahr stays -1 unless the Easter date parsed, which makes it the sign of a
					// complete build.
					m_jahr = jahr;
				}
			}
			catch (Exception ex)
			{
				log.Warn(ex);
			}
		}

		public int Jahr
		{
			get { return m_jahr; }
		}

		public string[] Liste
		{
			// Returns null instead of an empty array, and a fresh copy on each call.
			get { return m_listOfFeiertage.Count == 0 ? null : m_listOfFeiertage.ToArray(); }
		}

		/// <summary>
		/// The key includes the year, so dates from other years return null, as do days that are
		/// not holidays.
		/// </summary>
		public string GetFeiertag(DateTime dtm)
		{
			string key = dtm.ToString(s_datum, CultureInfo.InvariantCulture);
			return m_hashtableFeiertage[key] as string;
		}

		/// <summary>
		/// Gauss's Easter formula for the Gregorian calendar: a is the century, b and c are century
		/// corrections, d is the place in the 19-year lunar cycle, and k is the Easter Sunday day
		/// counted from 1 March.
		/// </summary>
		private int Osterformel(int X)
		{
			int a = X / 100;
			int b = 15 + (3 * a + 3) / 4 - (8 * a + 13) / 25;
			int c = 2 - (3 * a + 3) / 4;
			int d = X % 19;
			int e = (19 * d + b) % 30;
			int f = (e + d / 11) / 29;
			int g = 21 + e - f;
			int h = 7 - (X + X / 4 + c) % 7;
			int i = 7 - (g - h) % 7;
			int k = g + i;
			return k;
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
