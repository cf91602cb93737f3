namespace SoldeVex.Bahnplan;

/* History

Version 3.0.0.0:	- Erweiterungen für unterschiedliche Gleise, Drucken implementiert. Erweiterung der Objektfunktionen. Erweiterte Konfigurationsdateien für Märklin M-, K- und C-Gleis. Optionen überarbeitet. Neue Bilder der C-Gleise. Bildparameter der Gleise können jetzt aus dem Programm heraus geändert werden. Konsolidierung, Berichtigungen und Dokumentation im PDF-Format.
   
Bahnplan/Ukrainekrieg:    
Version 2.0.0.0:	- Erste veröffentlichte Version.
Version 1.0.0.0:	- Erste, nicht veröffentlichte Version.
*/
public class History
{
    /// <summary>
    /// Verbatim string, so line breaks and leading spaces are kept exactly and continuation lines
    /// stay indented under the text column. Keep its entries matching the block comment above the
    /// class.
    /// </summary>
    public static readonly string HISTORY = @"HISTORIE
3.0.0.0   - Erweiterungen für unterschiedliche Gleise, Drucken implementiert. Erweiterung der Objektfunktionen.
            Erweiterte Konfigurationsdateien für Märklin M-, K- und C-Gleis. Optionen überarbeitet.
            Neue Bilder der C-Gleise. Bildparameter der Gleise können jetzt aus dem Programm heraus geändert
            werden. Konsolidierung, Berichtigungen und Dokumentation im PDF-Format.
Bahnplan/Ukrainekrieg
2.0.0.0   - Erste veröffentlichte Version.
1.0.0.0   - Erste, nicht veröffentlichte Version.
";
}
