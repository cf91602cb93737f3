/*
 * Holds a German-language change history of the utilities library as one string constant; the
 * class has no behaviour beyond an empty constructor.
 */
using System;

namespace SoldeVex.Utilities
{
	public class HistoryOfUtilities
	{
		public HistoryOfUtilities()
		{
		}

		/// <summary>
		/// The verbatim string keeps its line breaks and the leading spaces of the continuation
		/// line exactly as written.
		/// </summary>
		public static readonly string HISTORY =
@"HISTORIE
3.8.0.0 - Dialog zur Auswahl von Bildausschnitten hinzugefügt.
3.7.0.0 - Routinen zur Bildbearbeitung hinzugefügt.
3.6.0.0 - HTML Umlautebehandlung hinzugefügt.
3.5.0.0 - Version für .NET 3.5 begonnen.
2.5.1.0 - Aufteilung der Routine zum Laden von Assemblies.
2.5.0.0 - YLS-Routinen hinzugefügt zur Entzerrung von OSM-Kacheln für UTM-Koordinatensysteme.
2.4.0.0 - Klasse SortByDateTime hinzugefügt
2.3.0.0 - Klasse MemoryStatus hinzugefügt.
2.2.7.0 - Maskierung der XML-Texte verbessert (Anführungszeichen und das Kaufmannsund werden jetzt korrekt dargestellt).
2.2.6.0 - Str.ToNull() hinzugefügt.
2.2.5.0 - FormUtilities.SetSplitterDistance() hinzugefügt.
2.2.4.0 - Str.IsOneOf() hinzugefügt.
2.2.3.0 - XmlUtilities: Str.IsValid() durch != null ersetzt, da sonst Zeichenketten mit Leerzeichen nicht gespeichert
          werden können.";
	}
}
