/*
 * Collects the full paths of files under a directory that match a set of extension patterns, and
 * offers helpers for picking a folder. Each constructor stores the path and depth, then runs
 * FindFiles, which passes the normalised patterns and a recurse flag to Search and keeps its
 * result list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;

namespace SoldeVex.Windows.File {
	public class ScanForFiles {
		public enum Depth {
			Flat,    // only search in current directory
			Recurse  // recurse downwards below current directory
		}
		/// <summary>
		/// FindFiles reads m_pathname and m_depth, so both are set before it runs.
		/// </summary>
		private void Init(string pathname, ArrayList extensions, Depth depth) {
			m_pathname = pathname;
			m_depth = depth;
			FindFiles(extensions);
		}
		private string m_pathname = null;
		private Depth m_depth = Depth.Recurse;
		private ArrayList m_filenames = new ArrayList();
		public ScanForFiles(string pathname, ArrayList extensions, Depth depth) {
			Init(pathname, extensions, depth);
		}
		public ScanForFiles(string pathname, ArrayList extensions) {
			Init(pathname, extensions, Depth.Recurse);
		}
		public string Pathname {
			get {
				return m_pathname;
			}
		}
		public ArrayList Filenames {
			get {
				return m_filenames;
			}
		}
		/// <summary>
		/// Reads the stored path and depth and replaces Filenames with a new list, so a second call
		/// with other extensions discards the first result.
		/// </summary>
		public void FindFiles(ArrayList extensions) {
			Search s = new Search(m_pathname, Search.MakeExtensionsList(extensions),
				(m_depth == Depth.Recurse));
			m_filenames = s.Filenames;
		}
		public static string GetDirectory(Form owner, string initialDirectory) {
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = initialDirectory;
			dlg.Description = "Geben Sie das Verzeichnis an, relativ zu dem die Dateien gesucht werden sollen";
			dlg.ShowNewFolderButton = false;
			if (dlg.ShowDialog(owner) != DialogResult.OK) return null;
			// Retry reopens the dialog; only an existing folder, or a cancel that returns null,
			// ends the loop.
			while (!Directory.Exists(dlg.SelectedPath)) {
				if (MessageBox.Show(owner,
					"Das angegebene Verzeichnis existiert nicht!", owner.Text,
					MessageBoxButtons.RetryCancel) == DialogResult.Cancel) return null;
				if (dlg.ShowDialog(owner) != DialogResult.OK) return null;
			}
			return dlg.SelectedPath;
		}
		/// <summary>
		/// Cuts off one trailing segment at a time until a folder exists, e.g. C:\data\x\y with
		/// only C:\data present gives C:\data; once no separator is left, Substring throws, which
		/// is caught and yields null.
		/// </summary>
		public static string GetLastValidDirectory(string initialDirectory) {
			try {
				while ((initialDirectory != null) && !Directory.Exists(initialDirectory))
					initialDirectory = initialDirectory.Substring(0, initialDirectory.LastIndexOf(Path.DirectorySeparatorChar.ToString()));
				return initialDirectory;
			}
			catch {
			}
			return null;
		}

	}
}
