/*
 * Loads and saves a track plan document as XML for this editor control. OpenDocument chooses a
 * file, asking with a dialog when none is given. It then parses settings, tracks, objects, print
 * setup, measurements and labels into the control's fields; any exception is shown to the user and
 * becomes a false result. SaveDocument writes the same element layout back, so each section it
 * emits sits at the path the loader reads it from. Display and print options share one format
 * through SerializeOptionen and DeserializeOptionen. The loader tells the current option layout
 * from older ones by whether a Beschriftung element sits under Optionen.
 */
using SoldeVex.Mathematics;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

using log4net;
using log4net.Repository.Hierarchy;

using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using XmlWriter = SoldeVex.Utilities.XmlWriter;

namespace SoldeVex.Bahnplan
	{
	public partial class UserControlBahnplan : UserControl, IExtendedChild
		{
		private const string c_registryName = "Objekte\\Exportieren";
		/// <summary>
		/// Registry storage for the last data directory; it may be null, in which case the open
		/// dialog starts in the personal folder and the chosen directory is not stored.
		/// </summary>
		private RegistryEntry m_registryEntry;
		private Panel m_panelSelectedLast;
		/// <summary>
		/// Map transform whose Center is restored from Settings/center on load and written there
		/// with five decimals on save.
		/// </summary>
		private readonly BplGraphTransform m_bplGraphTransform;
		/// <summary>
		/// Owner of the BplPrint object that the Drucken section configures on load and describes
		/// on save.
		/// </summary>
		private readonly BplPrintManager m_bplPrintManager;

		/// <summary>
		/// Its SplitterDistance is stored in Settings/splitter and restored on load through
		/// BplSetSplitterDistance.
		/// </summary>
		private SplitContainer splitContainerBahnplan;
		private SplitContainer splitContainerEditor;
		private SplitContainer splitContainerTools;
		private FlowLayoutPanel flowLayoutPanelMetall;
		private System.Windows.Forms.Label labelTools;
		private PictureBox pictureBoxDraw;
		/// <summary>
		/// Each tab carries a string Tag; the selected tab's Tag is saved as Settings/gleise, and
		/// the tab with the matching Tag is reselected on load.
		/// </summary>
		private TabControl tabControlGleise;
		private TabPage tabPageMetall;
		private TabPage tabPageCGleis;
		private TabPage tabPageKunststoff;
		private FlowLayoutPanel flowLayoutPanelCGleis;
		private FlowLayoutPanel flowLayoutPanelKunststoff;

		public static string FileFilter { get { return s_bplFileFilter; } }

		/// <summary>
		/// Returns true only when the whole file was read; any exception is shown through
		/// FormUtilities.Alert and false is returned. Track and object lists replace the current
		/// ones only at the very end, so a failure leaves them as they were. Measurements and
		/// labels, by contrast, are appended to their lists as they are read. The file name,
		/// recent-file entry and window title are set before parsing, so they name the chosen file
		/// even when loading fails.
		/// </summary>
		public bool OpenDocument(string filename, BplUndoManager bplUndoManager)
			{
			try
				{
				// Abfragen, BplDatei auszuwählen
				//
				if (filename == null)
					{
					// The default start folder is the user's personal documents folder, replaced
					// by the stored Directory\\Data value when a registry entry exists.
					string strDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

					if (m_registryEntry != null)
						strDirectory = m_registryEntry.GetValue("Directory\\Data", strDirectory);

					OpenFileDialog openFileDialog = new OpenFileDialog()
						{
						InitialDirectory = strDirectory,
						Filter = "Bahnplan Dateien (*.bpl)|*.bpl|Alle Dateien (*.*)|*.*"
						};

					// Falls Benutzer dennoch keine Datei auswählt, abbrechen ...
					//
					if (openFileDialog.ShowDialog(this) != DialogResult.OK)
						return false;

					filename = openFileDialog.FileName; // Den Namen zur BplDatei merken

					m_registryEntry?.SetValue("Directory\\Data", Path.GetDirectoryName(filename)); // und das Verzeichnis in der Registry!
					}

				// Den Dateinamen merken, anzeigen und in Registry als recent file
				//
				m_filename = filename;
				BplOptionen.SetRecentFilename(m_registryEntry, filename);
				FindForm().Text = Path.GetFileName(filename);

				// Jetzt wird die Datei geöffnet und als XmlDocument verarbeitet
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, external DTDs or entities referenced by the file are not
				// fetched while loading.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(filename);

				// Das Hauptelement im XmlDocument suchen ...
				//
				string strFindPath = "Bahnplan/Gleisbild";
				// The root must be Bahnplan with a Gleisbild child; otherwise the exception thrown
				// below ends in the catch and the method returns false.
				XmlNode xmlNodeGleisbild = xmlDocument.SelectSingleNode(strFindPath);
				if (xmlNodeGleisbild == null)
					throw (new Exception("Die Datei \"" + filename + "\" ist keine gültige Bahnplan-Datei. Der Pfad \"" + strFindPath + "\" wurde nicht gefunden."));

				// Lesen des Settings-Node
				//
				XmlNode settingsNode = xmlNodeGleisbild.SelectSingleNode("Settings");
				if (settingsNode != null)
					{
					// Maßstab lesen
					//
					XmlNode xmlNodeMaßstab = settingsNode.SelectSingleNode("scale");
					// Scale is optional; without it m_maßstabszahl keeps its current value.
					if (xmlNodeMaßstab != null)
						m_maßstabszahl = Str.ToDouble(xmlNodeMaßstab.Attributes["wert"].Value);

					// Der Mittelpunkt
					//
					XmlNode xmlNodeCenter = settingsNode.SelectSingleNode("center");

					// Settings must contain center and gitternetz, because both are read without a
					// null check and a missing one fails the whole load.
					String sCenterX = xmlNodeCenter.Attributes["x"].Value;
					String sCenterY = xmlNodeCenter.Attributes["y"].Value;
					m_bplGraphTransform.Center = new Koordinaten(Str.ToDouble(sCenterX), Str.ToDouble(sCenterY));

					// Das Gitternetz
					//
					XmlNode xmlNodeGitternetz = settingsNode.SelectSingleNode("gitternetz");
					m_gitternetzAbstand = Str.ToInt32(xmlNodeGitternetz.Attributes["wert"].Value);

					// Die Fensteraufteilung
					//
					XmlNode xmlNodeSplitter = settingsNode.SelectSingleNode("splitter");
					if (xmlNodeSplitter != null)
						BplSetSplitterDistance(Str.ToInt32(xmlNodeSplitter.Attributes["wert"].Value));

					// Gleisanzeigen als Bilder?
					//
					XmlNode xmlNodeDrawBilder = settingsNode.SelectSingleNode("drawBilder");
					// Flags are stored as "1" or "0"; any value other than "1" reads as false.
					if (xmlNodeDrawBilder != null)
						m_fDrawGleiseAlsBilder = xmlNodeDrawBilder.Attributes["wert"].Value == "1";

					// Längenangaben drucken?
					//
					XmlNode xmlNodeDrawLaengen = settingsNode.SelectSingleNode("drawLaengen");
					if (xmlNodeDrawLaengen != null)
						m_fDrawLaengen = xmlNodeDrawLaengen.Attributes["wert"].Value == "1";

					// Teileliste drucken?
					//
					XmlNode xmlNodeShowTeileliste = settingsNode.SelectSingleNode("showTeileliste");
					if (xmlNodeShowTeileliste != null)
						m_fShowTeileliste = xmlNodeShowTeileliste.Attributes["wert"].Value == "1";

					// Maßstabszahl drucken?
					//
					XmlNode xmlNodeShowMaßstab = settingsNode.SelectSingleNode("showMaßstab");
					if (xmlNodeShowMaßstab != null)
						{
						m_fMaßstabszahlAnzeigen = xmlNodeShowMaßstab.Attributes["wert"].Value == "1";
						// Position of the scale-number text, which SaveDocument writes with three
						// decimals.
						m_textMaßstabszahl.X = Str.ToDouble(xmlNodeShowMaßstab.Attributes["x"].Value);
						m_textMaßstabszahl.Y = Str.ToDouble(xmlNodeShowMaßstab.Attributes["y"].Value);
						}

					XmlNode xmlNodeGleise = settingsNode.SelectSingleNode("gleise");
					if (xmlNodeGleise != null)
						{
						string strTag = xmlNodeGleise.InnerText;
						// Selects the tab whose Tag equals the stored text; if none matches, the
						// current tab stays selected.
						foreach (TabPage tabPage in tabControlGleise.TabPages)
							if (strTag == tabPage.Tag as string)
								{
								tabControlGleise.SelectedTab = tabPage;
								break;
								}
						}

					// Gibt es selectable-Einstellungen?
					//
					XmlNode auswahlNode = settingsNode.SelectSingleNode("Auswahl");
					if (auswahlNode != null)
						{
						// Was sind das für Einstellungen?
						//
						XmlNode selectableNode = auswahlNode.SelectSingleNode("Selectable");
						if (selectableNode != null)
							{
							// Die einzelnen selectables abholen ...
							//
							XmlNodeList selectables = selectableNode.SelectNodes("Objektart");
							if (selectables != null)
								{
								// Each Objektart element becomes a (name, selectable) pair; for
								// example name="X" selectable="1" gives ("X", true). The whole
								// array is handed over in one call.
								List<Pair<string, bool>> list = new List<Pair<string, bool>>();
								foreach (XmlNode node in selectables)
									list.Add(new Pair<string, bool>(node.Attributes["name"].Value, node.Attributes["selectable"].Value == "1"));

								AuswaehlbareObjektarten(list.ToArray());
								}
							}
						}

					// Die Optionen auslesen (zeitlich spät(er) hinzu gekommen um Kompatibiltität zu wahren)
					//
					XmlNode xmlNodeOptionen = settingsNode.SelectSingleNode("Optionen");
					if (xmlNodeOptionen != null)
						{
						// Current files nest a Beschriftung element under Optionen, and its
						// absence marks an older layout. The parent Settings node is passed rather
						// than Optionen, because the old reader may find Beschriftung directly
						// under Settings.
						bool fOldVersion = xmlNodeOptionen.SelectSingleNode("Beschriftung") == null;
						DeserializeOptionen(settingsNode, m_bplOptionen, fOldVersion);
						}
					}

				//
				// Die Gleise lesen
				//
				List<BplGleis> bplGleisliste = new List<BplGleis>();

				// Zuerst die Definition der Gleistypen herstellen
				XmlNode bplGleiseNode = xmlNodeGleisbild.SelectSingleNode("Gleise");
				if (bplGleiseNode != null)
					{
					// The track-type tool panels are refreshed before any track is deserialized.
					BplUpdatePanelsGleistypen();

					XmlNodeList bplGleisNodeListe = bplGleiseNode.SelectNodes("Gleis");
					foreach (XmlNode bplGleisNode in bplGleisNodeListe)
						{
						// Tracks are built with the control's own undo manager field.
						BplGleis bplGleis = new BplGleis(m_bplUndoManager);
						bplGleis.Deserialize(bplGleisNode);
						bplGleisliste.Add(bplGleis);
						}
					}

				// Alle Objekte lesen
				//
				List<BplObjekt> bplObjektListe = new List<BplObjekt>();

				// Objekte is read from the document root, not from under Gleisbild, which matches
				// where SaveDocument writes it.
				XmlNode bplObjekteNode = xmlDocument.SelectSingleNode("Bahnplan/Objekte");
				if (bplObjekteNode != null)
					{
					XmlNodeList bplObjektNodeListe = bplObjekteNode.SelectNodes("Objekt");
					foreach (XmlNode bplObjektNode in bplObjektNodeListe)
						{
						// Objects receive the undo manager passed in by the caller, and their text
						// positions are computed right after each one is read.
						BplObjekt bplObjekt = new BplObjekt(bplUndoManager);
						bplObjekt.Deserialize(bplObjektNode);
						bplObjekt.ErmittleTextpositionen();
						bplObjektListe.Add(bplObjekt);
						}
					}

				//
				// Das Drucken läst sich einstellen
				//
				XmlNode printSettingsNode = xmlDocument.SelectSingleNode("Bahnplan/Drucken");
				if (printSettingsNode != null)
					{
					// The values below are assigned to the print manager's BplPrint instead of
					// building a new print object.
					var bplPrint = m_bplPrintManager.BplPrint;

					XmlNode nodeDrucker = printSettingsNode.SelectSingleNode("Drucker");
					if (nodeDrucker != null)
						{
						// Inside Drucker, the Seite, Rand, Resolution and PaperSize children are
						// required; PaperSource is optional.
						bplPrint.PrinterName = nodeDrucker.Attributes["name"].Value;

						XmlNode nodeSeite = nodeDrucker.SelectSingleNode("Seite");
						bplPrint.Landscape = nodeSeite.Attributes["landscape"].Value == "1";
						bplPrint.X = Str.ToDouble(nodeSeite.Attributes["x"].Value);
						bplPrint.Y = Str.ToDouble(nodeSeite.Attributes["y"].Value);
						bplPrint.ScaleNumber = Str.ToInt32(nodeSeite.Attributes["scale"].Value);

						XmlNode nodeRand = nodeDrucker.SelectSingleNode("Rand");
						float fLeft = (float)Str.ToDouble(nodeRand.Attributes["left"].Value);
						float fRight = (float)Str.ToDouble(nodeRand.Attributes["right"].Value);
						float fTop = (float)Str.ToDouble(nodeRand.Attributes["top"].Value);
						float fBottom = (float)Str.ToDouble(nodeRand.Attributes["bottom"].Value);
						bplPrint.Margins = new BplMargins(fLeft, fRight, fTop, fBottom);

						XmlNode nodeResolution = nodeDrucker.SelectSingleNode("Resolution");
						String strAttributeKind = nodeResolution.Attributes["art"].Value;
						int iResolutionX = Str.ToInt32(nodeResolution.Attributes["x"].Value);
						int iResolutionY = Str.ToInt32(nodeResolution.Attributes["y"].Value);
						// Only four names map to their own kind, and any other text falls back to
						// Draft; for example "High" gives PrinterResolutionKind.High and "Foo"
						// gives Draft.
						var printerResolutionKind = strAttributeKind == "Custom" ? PrinterResolutionKind.Custom
							: strAttributeKind == "High" ? PrinterResolutionKind.High
							: strAttributeKind == "Medium" ? PrinterResolutionKind.Medium
							: strAttributeKind == "Low" ? PrinterResolutionKind.Low
							: PrinterResolutionKind.Draft;
						bplPrint.PrinterResolution = new PrinterResolution() { Kind = printerResolutionKind, X = iResolutionX, Y = iResolutionY };

						XmlNode nodePaperSize = nodeDrucker.SelectSingleNode("PaperSize");
						bplPrint.BplPaperSize = new BplPaperSize()
							{
							PaperName = nodePaperSize.Attributes["name"].Value
							,
							Width = Str.ToInt32(nodePaperSize.Attributes["w"].Value)
							,
							Height = Str.ToInt32(nodePaperSize.Attributes["h"].Value)
							};

						XmlNode nodePaperSource = nodeDrucker.SelectSingleNode("PaperSource");
						if (nodePaperSource != null)
							{
							String strName = nodePaperSource.Attributes["name"].Value;
							// An empty source name leaves PaperSource as it was.
							if (!string.IsNullOrEmpty(strName))
								{
								bplPrint.PaperSource = new PaperSource() { SourceName = strName };
								}
							}

						/////// zunächst die print-spezifischen Einstellungen ...
						bool fOldVersion = false;

						// A Faktor element directly under Drucker marks the older print layout.
						// Its factors are read here, and fOldVersion makes DeserializeOptionen use
						// the old-layout reader.
						XmlNode faktorNode = nodeDrucker.SelectSingleNode("Faktor");
						if (faktorNode != null)
							{
							bplPrint.Optionen.Linienfaktor = Str.ToFloat(faktorNode.Attributes["linie"].Value);
							// Older files hold one schrift factor for both text kinds; for example
							// schrift="1.5" sets both the track-number factor and the object
							// factor to 1.5. Otherwise the two separate attributes are read.
							if (faktorNode.Attributes["schrift"] == null)
								{
								bplPrint.Optionen.SchriftfaktorGleisnummern = Str.ToFloat(faktorNode.Attributes["schriftGleise"].Value);
								bplPrint.Optionen.SchriftfaktorObjekte = Str.ToFloat(faktorNode.Attributes["schriftObjekte"].Value);
								}
							else
								bplPrint.Optionen.SchriftfaktorGleisnummern = bplPrint.Optionen.SchriftfaktorObjekte = Str.ToFloat(faktorNode.Attributes["schrift"].Value);
							fOldVersion = true;
							}

						DeserializeOptionen(printSettingsNode, bplPrint.Optionen, fOldVersion);

						// Dann dazu noch die für Pagesetup-spezifischen
						XmlNode pageSetupNode = printSettingsNode.SelectSingleNode("PageSetup");
						// PageSetup is optional, but when it is present Runden, Preview and Lupe
						// must all exist.
						if (pageSetupNode != null)
							{
							XmlNode runden = pageSetupNode.SelectSingleNode("Runden");
							m_dbPageSetupRunden = Str.ToDouble(runden.Attributes["wert"].Value);

							XmlNode preview = pageSetupNode.SelectSingleNode("Preview");
							m_fPageSetupAutoPreview = preview.Attributes["auto"].Value == "1";

							XmlNode lupe = pageSetupNode.SelectSingleNode("Lupe");
							m_fPageSetupLupe = lupe.Attributes["show"].Value == "1";
							m_iPageSetupLupeWert = Str.ToInt32(lupe.Attributes["wert"].Value);
							}

						// PrintDocument anpassen
						bplPrint.UpdatePrintDocument(FindForm().Text);
						}
					}

				//
				// Die Messungen lesen
				//
				XmlNode bplMessenNode = xmlDocument.SelectSingleNode("Bahnplan/Messen");
				if (bplMessenNode != null)
					{
					XmlNodeList bplMessungNodeListe = bplMessenNode.SelectNodes("Messung");
					foreach (XmlNode bplMessungNode in bplMessungNodeListe)
						{
						// Each measurement is tied to the graphical index; the second constructor
						// argument is null here.
						BplMessung bplMessung = new BplMessung(m_bplGrafischerIndex, null);
						bplMessung.Deserialize(bplMessungNode);
						m_bplMessungen.Add(bplMessung);
						}
					}

				//
				// Die Beschriftungen lesen
				//
				XmlNode bplBeschriftenNode = xmlDocument.SelectSingleNode("Bahnplan/Beschriften");
				if (bplBeschriftenNode != null)
					{
					XmlNodeList bplBeschriftungNodeListe = bplBeschriftenNode.SelectNodes("Beschriftung");
					foreach (XmlNode bplBeschriftungNode in bplBeschriftungNodeListe)
						{
						BplBeschriftung bplBeschriftung = new BplBeschriftung(100.2, 100.2);
						bplBeschriftung.Deserialize(bplBeschriftungNode);
						m_bplBeschriftungen.Add(bplBeschriftung);
						}
					}

				// Only after every section has parsed without an exception do the new track and
				// object lists replace the current ones.
				m_bplGleisliste = bplGleisliste;
				m_bplObjektListe = bplObjektListe;

				return true;
				}
			catch (Exception e)
				{
				// Every failure, from file access to a missing attribute, ends here: the user sees
				// the error and the method falls through to return false.
				FormUtilities.Alert(this, e);
				}

			return false;
			}

		/// <summary>
		/// Writes the document in ISO-8859-1 and overwrites any existing file. Exceptions are not
		/// caught and reach the caller, while the finally block closes the stream either way.
		/// Element names and nesting mirror the paths OpenDocument looks up.
		/// </summary>
		public bool SaveDocument(string filename)
			{
			// FileMode.Create creates the file or truncates an existing one.
			var stream = System.IO.File.Open(filename, System.IO.FileMode.Create);
			try
				{
				System.IO.TextWriter textWriter = new StreamWriter(stream, Encoding.GetEncoding("ISO-8859-1"));

				// The declared encoding must match what the writer actually writes for the file to
				// read back correctly.
				XmlWriter xmlWriter = new XmlWriter(textWriter, "ISO-8859-1");

				var assembly = System.Reflection.Assembly.GetAssembly(this.GetType());
				// The date for the vom attribute comes from the executing assembly's linker
				// timestamp; when none can be read, the attribute is "?".
				var dt = LinkerUtilities.RetrieveTimestamp(Assembly.GetExecutingAssembly());
				// The version attribute is the version of the assembly containing this type, read
				// from that assembly's file location.
				string strVersion = AssemblyName.GetAssemblyName(assembly.Location).Version.ToString();
				xmlWriter.OpenTag("Bahnplan", "version", strVersion, "vom", !dt.HasValue ? "?" : dt.Value.ToShortDateString());


				xmlWriter.OpenTag("Gleisbild");
				xmlWriter.InlineTag("Name", "Märklin H0");
				xmlWriter.InlineTag("Bezeichnung", "Gleisbilddaten");
				xmlWriter.InlineTag("Autor", "Erika Beispiel, 1995/2023");

				// Die Einstellungen
				//
				xmlWriter.OpenTag("Settings");

				// Scale is rounded to an integer using Math.Round's default midpoint rule, so 87.4
				// becomes 87 and 86.5 becomes 86.
				xmlWriter.Output("scale", "wert", ((int)(Math.Round(m_maßstabszahl, 0))));
				xmlWriter.Output("center", "x", Str.DoubleToDatabase(m_bplGraphTransform.Center.X, 5), "y", Str.DoubleToDatabase(m_bplGraphTransform.Center.Y, 5));
				xmlWriter.Output("gitternetz", "wert", m_gitternetzAbstand);
				// The splitter position is taken live from the outer container's SplitterDistance.
				xmlWriter.Output("splitter", "wert", splitContainerBahnplan.SplitterDistance);
				xmlWriter.Output("drawBilder", "wert", m_fDrawGleiseAlsBilder ? 1 : 0);
				xmlWriter.Output("drawLaengen", "wert", m_fDrawLaengen ? 1 : 0);
				xmlWriter.Output("showTeileliste", "wert", m_fShowTeileliste ? 1 : 0);
				// This flag is written as the string "1" or "0", together with the text position
				// to three decimals.
				xmlWriter.Output("showMaßstab", "wert", m_fMaßstabszahlAnzeigen ? "1" : "0", "x", Str.DoubleToDatabase(m_textMaßstabszahl.X, 3), "y", Str.DoubleToDatabase(m_textMaßstabszahl.Y, 3));
				// The selected tab's Tag; the loader compares it as a string against each tab's
				// Tag.
				xmlWriter.InlineTag("gleise", tabControlGleise.SelectedTab.Tag);

				// Die Auswahl
				//
				var list = AuswaehlbareObjektartenliste();
				// Auswahl is written only when a list exists. On load an absent Auswahl skips the
				// call to AuswaehlbareObjektarten, so selectability stays unchanged.
				if (list != null)
					{
					xmlWriter.OpenTag("Auswahl");
					xmlWriter.OpenTag("Selectable");
					foreach (var kvp in list)
						xmlWriter.Output("Objektart", "name", kvp.First, "selectable", kvp.Second ? 1 : 0);
					xmlWriter.CloseTag();
					xmlWriter.CloseTag();
					}

				// Die Optionen
				//
				SerializeOptionen(xmlWriter, m_bplOptionen);

				// Settings must close before Gleise opens, so that Gleise becomes a sibling under
				// Gleisbild, where the loader looks for it.
				xmlWriter.CloseTag(); // des settings


				// Die Gleise
				//
				xmlWriter.OpenTag("Gleise");

				foreach (BplGleis bplGleis in m_bplGleisliste)
					bplGleis.Serialize(xmlWriter);

				xmlWriter.CloseTag();

				// Gleisbild closes before Objekte, so the objects land directly under Bahnplan.
				xmlWriter.CloseTag(); // des Gleisbilds


				// Die Objekte
				//
				xmlWriter.OpenTag("Objekte");

				foreach (BplObjekt o in m_bplObjektListe)
					o.Serialize(xmlWriter);

				xmlWriter.CloseTag();


				// Das Drucken
				//
				var bplPrint = m_bplPrintManager?.BplPrint;
				// Print settings are skipped when there is no print manager, no BplPrint or no
				// margins. A file without Drucken loads with the print settings untouched.
				if (bplPrint != null && bplPrint.Margins != null)
					{
					xmlWriter.OpenTag("Drucken");

					xmlWriter.OpenTag("Drucker", "name", bplPrint.PrinterName);

					// Page offsets go out with three decimals and the scale number as an integer.
					xmlWriter.Output("Seite", "landscape", bplPrint.Landscape ? 1 : 0, "x", Str.ToString(bplPrint.X, 3), "y", Str.ToString(bplPrint.Y, 3), "scale", bplPrint.ScaleNumber);

					var margins = bplPrint.Margins;
					xmlWriter.Output("Rand", "left", Str.ToString(margins.Left, 1), "right", Str.ToString(margins.Right, 1), "top", Str.ToString(margins.Top, 1), "bottom", Str.ToString(margins.Bottom, 1));

					var printerResolution = bplPrint.PrinterResolution;
					// Only four kinds get their own name; every other kind is saved as "Draft",
					// which the loader reads back as PrinterResolutionKind.Draft.
					String strResolutionKind = printerResolution.Kind == PrinterResolutionKind.Custom ? "Custom"
						: printerResolution.Kind == PrinterResolutionKind.High ? "High"
						: printerResolution.Kind == PrinterResolutionKind.Medium ? "Medium"
						: printerResolution.Kind == PrinterResolutionKind.Low ? "Low"
						: "Draft";
					xmlWriter.Output("Resolution", "art", strResolutionKind, "x", printerResolution.X, "y", printerResolution.Y);

					PaperSize paperSize = bplPrint.BplPaperSize;
					xmlWriter.Output("PaperSize", "name", paperSize.PaperName, "w", paperSize.Width, "h", paperSize.Height);

					var paperSource = bplPrint.PaperSource;
					// PaperSource is written only when it is set, matching the optional read on
					// load.
					if (paperSource != null)
						xmlWriter.Output("PaperSource", "name", paperSource.SourceName);

					// Closes Drucker; the print options and PageSetup follow as siblings inside
					// Drucken.
					xmlWriter.CloseTag();


					// Einstellungen je Drucken bzw. Ausgabeziel
					//
					SerializeOptionen(xmlWriter, bplPrint.Optionen);

					// Das PageSetup
					//
					xmlWriter.OpenTag("PageSetup");

					// PageSetup values come from the control's own fields, not from BplPrint.
					xmlWriter.Output("Runden", "wert", Str.ToString(m_dbPageSetupRunden, 3));
					xmlWriter.Output("Preview", "auto", m_fPageSetupAutoPreview ? 1 : 0);
					xmlWriter.Output("Lupe", "show", m_fPageSetupLupe ? 1 : 0, "wert", m_iPageSetupLupeWert);

					xmlWriter.CloseTag();

					xmlWriter.CloseTag();
					}

				// Die Messungen
				//
				// Empty measurement and label lists produce no node. Loading treats an absent node
				// as an empty list.
				if (m_bplMessungen.Count > 0)
					{
					xmlWriter.OpenTag("Messen");
					foreach (BplMessung bplMessung in m_bplMessungen)
						bplMessung.Serialize(xmlWriter);

					xmlWriter.CloseTag();
					}

				// Die Beschriftungen
				//
				if (m_bplBeschriftungen.Count > 0)
					{
					xmlWriter.OpenTag("Beschriften");
					foreach (BplBeschriftung bplBeschriftung in m_bplBeschriftungen)
						bplBeschriftung.Serialize(xmlWriter);

					xmlWriter.CloseTag();
					}

				// Closes the Bahnplan root that was opened with the version attributes.
				xmlWriter.CloseTag(); // des Bahnplans

				return true;
				}
			finally
				{
				// Runs both on success and on exception, so the file handle is released.
				stream.Close();
				}
			}

		/// <summary>
		/// Writes the options as Optionen/Beschriftung with one element per group. Beschriftung is
		/// always present, so files written here are read back by the current-layout branch of
		/// DeserializeOptionen. Factors are passed with a digit count of 1, and thresholds and
		/// sizes as plain integers.
		/// </summary>
		private void SerializeOptionen(XmlWriter xmlWriter, BplOptionen optionen)
			{
			xmlWriter.OpenTag("Optionen");

			{
			xmlWriter.OpenTag("Beschriftung");

			xmlWriter.Output("faktor", "linie", Str.ToString(optionen.Linienfaktor, 1), "schriftGleise", Str.ToString(optionen.SchriftfaktorGleisnummern, 1), "schriftObjekte", Str.ToString(optionen.SchriftfaktorObjekte, 1));
			xmlWriter.Output("schriftSerifen", "gleis", optionen.GleiseSchriftSerifen ? 1 : 0, "objekt", optionen.ObjekteSchriftSerifen ? 1 : 0);
			xmlWriter.Output("schriftSize", "gleis", optionen.GleiseSchriftSize, "objekt", optionen.ObjekteSchriftSize, "objektteil", optionen.ObjektteileSchriftSize);
			xmlWriter.Output("anzeigen", "objektnamen", optionen.ObjektnamenAnzeigen ? 1 : 0, "objektteilnamen", optionen.ObjektteilnamenAnzeigen ? 1 : 0, "objektpunkte", optionen.ObjektpunkteAnzeigen ? 1 : 0, "bemaßung", optionen.BemaßungAnzeigen ? 1:0);
			xmlWriter.Output("gleiseVon", "nummern", optionen.GleisnummernAnzeigenAb, "zusatz", optionen.GleisnummernZusatzAb, "kurzname", optionen.GleisnummernKurznameBis, "tangenten", optionen.GleistangenteAnzeigenAb);
			xmlWriter.Output("anzeigenVon", "bilder", optionen.GleisAlsBildAnzeigenAb, "objektnamen", optionen.ObjektnamenAnzeigenAb, "objektteilnamen", optionen.ObjektteilnamenAnzeigenAb, "objektpunkte", optionen.ObjektpunkteAnzeigenAb, "bemaßung", optionen.BemaßungAnzeigenAb);
			// The hidden object kinds are joined with commas, so {"A","B"} becomes "A,B". A null
			// or empty array writes nothing, which the loader turns into null.
			if (optionen.ObjektartenNichtAnzeigen != null && optionen.ObjektartenNichtAnzeigen.Length > 0)
				xmlWriter.Output("nichtAnzeigen", "objektarten", String.Join(",", optionen.ObjektartenNichtAnzeigen));

			xmlWriter.CloseTag();
			}

			xmlWriter.CloseTag();
			}

		/// <summary>
		/// Fills an existing BplOptionen from XML. With fOldVersion false, xmlNodeParent must hold
		/// an Optionen child, and values are read from its Beschriftung child if present, else from
		/// Optionen itself. With fOldVersion true, it reads either the old Beschriftung thresholds
		/// or, when Beschriftung is absent, the font and display settings under Optionen.
		/// Properties not set by the chosen branch keep their current values.
		/// </summary>
		private void DeserializeOptionen(XmlNode xmlNodeParent, BplOptionen optionen, bool fOldVersion)
			{
			if (!fOldVersion)
				{
				// Neue Version
				xmlNodeParent = xmlNodeParent.SelectSingleNode("Optionen");
				// Descending into Beschriftung only when it exists lets the same reader also
				// handle option elements placed directly under Optionen.
				XmlNode xmlNodeBeschriftung = xmlNodeParent.SelectSingleNode("Beschriftung");
				if (xmlNodeBeschriftung != null)
					xmlNodeParent = xmlNodeBeschriftung;

				XmlNode faktorNode = xmlNodeParent.SelectSingleNode("faktor");
				optionen.Linienfaktor = Str.ToFloat(faktorNode.Attributes["linie"].Value);
				optionen.SchriftfaktorGleisnummern = Str.ToFloat(faktorNode.Attributes["schriftGleise"].Value);
				optionen.SchriftfaktorObjekte = Str.ToFloat(faktorNode.Attributes["schriftObjekte"].Value);

				XmlNode schriftSerifenNode = xmlNodeParent.SelectSingleNode("schriftSerifen");
				optionen.GleiseSchriftSerifen = schriftSerifenNode.Attributes["gleis"].Value == "1";
				optionen.ObjekteSchriftSerifen = schriftSerifenNode.Attributes["objekt"].Value == "1";

				XmlNode schriftSize = xmlNodeParent.SelectSingleNode("schriftSize");
				optionen.GleiseSchriftSize = Str.ToInt32(schriftSize.Attributes["gleis"].Value);
				optionen.ObjekteSchriftSize = Str.ToInt32(schriftSize.Attributes["objekt"].Value);
				optionen.ObjektteileSchriftSize = Str.ToInt32(schriftSize.Attributes["objektteil"].Value);

				XmlNode anzeigen = xmlNodeParent.SelectSingleNode("anzeigen");
				optionen.ObjektnamenAnzeigen = anzeigen.Attributes["objektnamen"].Value == "1";
				optionen.ObjektteilnamenAnzeigen = anzeigen.Attributes["objektteilnamen"].Value == "1";
				optionen.ObjektpunkteAnzeigen = anzeigen.Attributes["objektpunkte"].Value == "1";
				// bemaßung is optional in both anzeigen and anzeigenVon; when it is missing, the
				// existing setting stays.
				if (anzeigen.Attributes["bemaßung"] != null)
					optionen.BemaßungAnzeigen = anzeigen.Attributes["bemaßung"].Value == "1";

				XmlNode gleiseVon = xmlNodeParent.SelectSingleNode("gleiseVon");
				optionen.GleisnummernAnzeigenAb = Str.ToInt32(gleiseVon.Attributes["nummern"].Value);
				optionen.GleisnummernZusatzAb = Str.ToInt32(gleiseVon.Attributes["zusatz"].Value);
				optionen.GleisnummernKurznameBis = Str.ToInt32(gleiseVon.Attributes["kurzname"].Value);
				optionen.GleistangenteAnzeigenAb = Str.ToInt32(gleiseVon.Attributes["tangenten"].Value);

				XmlNode anzeigenVon = xmlNodeParent.SelectSingleNode("anzeigenVon");
				optionen.GleisAlsBildAnzeigenAb = Str.ToInt32(anzeigenVon.Attributes["bilder"].Value);
				optionen.ObjektnamenAnzeigenAb = Str.ToInt32(anzeigenVon.Attributes["objektnamen"].Value);
				optionen.ObjektteilnamenAnzeigenAb = Str.ToInt32(anzeigenVon.Attributes["objektteilnamen"].Value);
				optionen.ObjektpunkteAnzeigenAb = Str.ToInt32(anzeigenVon.Attributes["objektpunkte"].Value);
				if (anzeigenVon.Attributes["bemaßung"] != null)
					optionen.BemaßungAnzeigenAb = Str.ToInt32(anzeigenVon.Attributes["bemaßung"].Value);

				// Splitting on commas reverses the join in SerializeOptionen, and a missing
				// element resets the list to null.
				XmlNode nichtAnzeigen = xmlNodeParent.SelectSingleNode("nichtAnzeigen");
				if (nichtAnzeigen != null)
					optionen.ObjektartenNichtAnzeigen = nichtAnzeigen.Attributes["objektarten"].Value.Split(new char[] { ',' });
				else
					optionen.ObjektartenNichtAnzeigen = null;
				}
			else
				{
				// 1. Version fOldVesion == true
				XmlNode xmlNodeBeschriftung = xmlNodeParent.SelectSingleNode("Beschriftung");
				// Oldest layout: thresholds are stored as separate elements under Gleise and
				// Objekte, each with a wert attribute.
				if (xmlNodeBeschriftung != null)
					{
					XmlNode xmlNodeGleise = xmlNodeBeschriftung.SelectSingleNode("Gleise");

					XmlNode xmlNodeBis = xmlNodeGleise.SelectSingleNode("Bis");
					// Element names and property names differ here: Bis sets
					// GleisnummernAnzeigenAb, and KurznameAb sets GleisnummernKurznameBis.
					optionen.GleisnummernAnzeigenAb = Str.ToInt32(xmlNodeBis.Attributes["wert"].Value);

					xmlNodeBis = xmlNodeGleise.SelectSingleNode("KurznameAb");
					optionen.GleisnummernKurznameBis = Str.ToInt32(xmlNodeBis.Attributes["wert"].Value);

					xmlNodeBis = xmlNodeGleise.SelectSingleNode("TangenteBis");
					optionen.GleistangenteAnzeigenAb = Str.ToInt32(xmlNodeBis.Attributes["wert"].Value);

					xmlNodeBis = xmlNodeGleise.SelectSingleNode("ZusatzBis");
					optionen.GleisnummernZusatzAb = Str.ToInt32(xmlNodeBis.Attributes["wert"].Value);

					XmlNode xmlNodeObjekte = xmlNodeBeschriftung.SelectSingleNode("Objekte");

					xmlNodeBis = xmlNodeObjekte.SelectSingleNode("Bis");
					optionen.ObjektnamenAnzeigenAb = Str.ToInt32(xmlNodeBis.Attributes["wert"].Value);

					xmlNodeBis = xmlNodeObjekte.SelectSingleNode("TeileBis");
					optionen.ObjektteilnamenAnzeigenAb = Str.ToInt32(xmlNodeBis.Attributes["wert"].Value);
					}
				else
					{
					// Without Beschriftung, this layout keeps fonts and display thresholds
					// directly under Optionen; if Optionen is missing too, nothing is read.
					xmlNodeParent = xmlNodeParent.SelectSingleNode("Optionen");
					if (xmlNodeParent != null)
						{
						XmlNode xmlNodeSchriftSerifen = xmlNodeParent.SelectSingleNode("schriftSerifen");
						optionen.GleiseSchriftSerifen = xmlNodeSchriftSerifen.Attributes["gleis"].Value == "1";
						optionen.ObjekteSchriftSerifen = xmlNodeSchriftSerifen.Attributes["objekt"].Value == "1";

						xmlNodeSchriftSerifen = xmlNodeParent.SelectSingleNode("schriftSize");
						optionen.GleiseSchriftSize = Str.ToInt32(xmlNodeSchriftSerifen.Attributes["gleis"].Value);
						optionen.ObjekteSchriftSize = Str.ToInt32(xmlNodeSchriftSerifen.Attributes["objekt"].Value);
						optionen.ObjektteileSchriftSize = Str.ToInt32(xmlNodeSchriftSerifen.Attributes["objektteil"].Value);

						// When anzeigen is absent, the three display flags keep their current
						// values.
						XmlNode anzeigenNode = xmlNodeParent.SelectSingleNode("anzeigen");
						if (anzeigenNode != null) // Ein paar Versuche (V1) haben das noch nicht berücksichtigt
							{
							optionen.ObjektnamenAnzeigen = anzeigenNode.Attributes["objektnamen"].Value == "1";
							optionen.ObjektteilnamenAnzeigen = anzeigenNode.Attributes["objektteilnamen"].Value == "1";
							optionen.ObjektpunkteAnzeigen = anzeigenNode.Attributes["objektpunkte"].Value == "1";
							}

						XmlNode xmlNodeAnzeigenVon = xmlNodeParent.SelectSingleNode("anzeigenVon");
						optionen.GleisAlsBildAnzeigenAb = Str.ToInt32(xmlNodeAnzeigenVon.Attributes["bilder"].Value);
						optionen.ObjektnamenAnzeigenAb = Str.ToInt32(xmlNodeAnzeigenVon.Attributes["objektnamen"].Value);
						optionen.ObjektteilnamenAnzeigenAb = Str.ToInt32(xmlNodeAnzeigenVon.Attributes["objektteilnamen"].Value);
						optionen.ObjektpunkteAnzeigenAb = Str.ToInt32(xmlNodeAnzeigenVon.Attributes["objektpunkte"].Value);

						// Uses the same comma split and null reset as the current layout.
						XmlNode nichtAnzeigen = xmlNodeParent.SelectSingleNode("nichtAnzeigen");
						if (nichtAnzeigen != null)
							optionen.ObjektartenNichtAnzeigen = nichtAnzeigen.Attributes["objektarten"].Value.Split(new char[] { ',' });
						else
							optionen.ObjektartenNichtAnzeigen = null;
						}
					}
				}
			}
			}
		}
