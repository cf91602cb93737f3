/*
 * Builds a flat list of full file paths under a start directory, optionally descending into
 * subfolders. The constructors set the recurse flag, then Init checks the directory and starts a
 * recursive walk that appends to one shared list; a null or missing path leaves the list empty.
 * MakeExtensionsList turns bare extensions into the wildcard patterns the walk uses.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using log4net;
using SoldeVex.Utilities;

namespace SoldeVex.Windows.File {
	public class Search {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private bool m_fRecurse = true;
		private int m_offset = 0;
		private ArrayList m_filenames = new ArrayList();
		private string[] m_extensions = null;

		public Search(string pathname, string[] extensionList) {
			Init(pathname, extensionList);
		}
		public Search(string pathname, ArrayList extensionList) {
			string[] elist = Str.ToArray(extensionList);
			Init(pathname, elist);
		}
		public Search(string pathname, string[] extensionList, bool fRecurse) {
			// Set before Init, because Init starts the walk that reads this flag.
			m_fRecurse = fRecurse;
			Init(pathname, extensionList);
		}
		private void Init(string pathname, string[] extensionList) {
			if (pathname != null && Directory.Exists(pathname)) {
				m_offset = pathname.Length + 1; // Vorspann weg !
				m_extensions = extensionList;
				AddDirsAndFiles(pathname);
			}
		}
		private void AddDirsAndFiles(string startDir) {
			// Subfolders are searched before this folder's own files, so deeper files come first
			// in the list; a subfolder that cannot be read is passed over.
			if (m_fRecurse) {
				string[] dirs = Directory.GetDirectories(startDir);
				for (int i = 0; dirs != null && i < dirs.Length; i++)
					try { AddDirsAndFiles(dirs[i]); } catch (UnauthorizedAccessException) { }
			}
			// A null pattern array takes every file; otherwise each pattern adds its matches
			// separately, so results are grouped by pattern and a file matched by two patterns
			// appears twice.
			if (m_extensions == null)
				m_filenames.AddRange(Directory.GetFiles(startDir));
			else
				foreach (string extension in m_extensions)
					m_filenames.AddRange(Directory.GetFiles(startDir, extension));
		}

		// public properties

		public ArrayList Filenames {
			get {
				return m_filenames;
			}
		}
		public static string GetDirectory(string initialDirectory, string applicationName) {
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = initialDirectory;
			dlg.Description = "Geben Sie das Verzeichnis an, relativ zu dem die Dateien gesucht werden sollen";
			dlg.ShowNewFolderButton = false;
			if (dlg.ShowDialog() != DialogResult.OK) return null;
			// Retry reopens the dialog; only an existing folder, or a cancel that returns null,
			// ends the loop.
			while (!Directory.Exists(dlg.SelectedPath)) {
				if (MessageBox.Show(
					"Das angegebene Verzeichnis existiert nicht!", applicationName,
					MessageBoxButtons.RetryCancel) == DialogResult.Cancel) return null;
				if (dlg.ShowDialog() != DialogResult.OK) return null;
			}
			return dlg.SelectedPath;
		}
		/// <summary>
		/// Normalises each entry to a wildcard pattern: "txt" and ".txt" both become "*.txt", and
		/// "*.txt" is kept as is; a null list gives an empty array, and a non-string entry throws
		/// InvalidCastException at the cast.
		/// </summary>
		public static string[] MakeExtensionsList(ArrayList extensionList) {
			int cnt = extensionList == null ? 0 : extensionList.Count;
			string[] list = new string[cnt];
			for (int i = 0; i < cnt; i++) {
				string extension = (string)(extensionList[i]);

				// ensure proper pathname matching
				if (extension.StartsWith("*."))
					list[i] = extension;
				else if (extension.StartsWith("."))
					list[i] = "*" + extension;
				else list[i] = "*." + extension;
			}
			return list;
		}

	}
}
