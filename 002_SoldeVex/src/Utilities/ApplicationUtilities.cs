/*
 * Classifies a file path into a file-type enum from its extension, and also looks for files and
 * assemblies in the directory of a given assembly. FileTypes does all its work in the constructor:
 * it first reads existence and length from the file system, then finds the extension and passes it
 * to Analyze, which also sets the binary flag. The properties only report the fields set there.
 * FileUtilities chains its methods: FindAtTheSameLocation relies on FindFileAtTheSameLocation to
 * build and check the path before it loads anything.
 */
using log4net;
using System;
using System.IO;
using System.Reflection;

namespace SoldeVex.Utilities
{
	public class FileTypes
	{
		public enum Type
		{
			UNIX_HIDDEN = -2,
			NOEXTENSION = -1,
			UNKNOWN = 0,
			SYSTEM,
			HTML,
			TEXT,
			WORD,
			EXCEL,
			ICON,
			BMP, JPG, GIF, PNG, TIFF,
			MPG, WMV, AVI, REAL, VOB, XML,
			GPS_EDITOR, GPX,
			MOV, WEBP
		};

		/// <summary>
		/// Each step has its own try, so a failure leaves that step's defaults: not existing,
		/// length 0, type UNKNOWN, binary true. A null filename is caught in both steps.
		/// </summary>
		public FileTypes(string filename)
		{
			try
			{
				FileInfo file = new FileInfo(filename);

				if (file.Exists)
				{
					m_length = file.Length;
					m_fExists = file.Exists;
				}
			}
			catch
			{ /* invalid characters in the file name */ }

			try
			{
				int separatorPosition = filename.LastIndexOfAny("/\\".ToCharArray());
				int extensionPosition = filename.LastIndexOf('.');

				// Examples: "dir.d/file" has '.' at 3 and '/' at 5, giving NOEXTENSION;
				// "/home/.bashrc" and ".bashrc" have the dot right after the separator (or at 0
				// with none), giving UNIX_HIDDEN; "a.txt" passes "txt" to Analyze.
				if (extensionPosition < 0 || extensionPosition < separatorPosition)
					type = Type.NOEXTENSION;
				else if (extensionPosition == separatorPosition + 1)
					type = Type.UNIX_HIDDEN;
				else
					type = Analyze(filename.Substring(extensionPosition + 1));
			}
			catch
			{ /* nothing to do */	}
		}

		/// <summary>
		/// Matching ignores case through ToUpper. Only the HTML, TEXT, XML and GPS_EDITOR branches
		/// clear the binary flag; all other types keep it true. An empty extension, as in "file.",
		/// falls through to UNKNOWN.
		/// </summary>
		private Type Analyze(string extension)
		{
			switch(extension.ToUpper())
			{
				case "HTM":
				case "HTML":
					m_fBinary = false;
					return Type.HTML;

				case "TXT":
				case "TEXT":
					m_fBinary = false;
					return Type.TEXT;

				case "DOC":
				case "DOT":
					return Type.WORD;

				case "XLT":
				case "XLC":
				case "XLS":
					return Type.EXCEL;
	
				case "ICO":
				case "ICON":
					return Type.ICON;
	
				case "BMP":
					return Type.BMP;

				case "JPG":
				case "JPE":
				case "JPEG":
					return Type.JPG;

				case "GIF":
					return Type.GIF;
	
				case "PNG":
					return Type.PNG;

				case "TIF":
				case "TIFF":
					return Type.TIFF;

				case "MPG":
				case "MP2":
				case "MP4":
				case "MPEG":
				case "ASF":
					return Type.MPG;

				case "VOB":
				case "VCR":
					return Type.VOB;

				case "WMV":
					return Type.WMV;

				case "FLV":
				case "MOV":
					return Type.MOV;
				
				case "WEBP":
					return Type.WEBP;

				case "AVI":
					return Type.AVI;

				case "RM":
					return Type.REAL;

				case "DB":
					return Type.SYSTEM;

				case "XML":
				case "KML":
					m_fBinary = false;
					return Type.XML;

				case "GPS":
				case "GTD":
					m_fBinary = false;
					return Type.GPS_EDITOR;

				case "GPX":
					return Type.GPX;
			}

			return Type.UNKNOWN;
		}

		public bool Exists
		{
			get { return m_fExists; }
		}

		/// <summary>
		/// Stays 0 when the file did not exist or could not be read.
		/// </summary>
		public long Lenth
		{
			get { return m_length; }
		}

		public Type FileType
		{
			get { return type; }
		}
		
		public bool Valid
		{
			get { return m_fValid; }
		}

		public bool IsBinary
		{
			get { return m_fBinary; }
		}

		private Type type = Type.UNKNOWN;
		private bool m_fValid = true;
		private bool m_fExists = false;
		private bool m_fBinary = true;	// default case
		private long m_length = 0;

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}

	public class FileUtilities
	{
		/// <summary>
		/// Ensures a trailing directory separator, so callers can append a file name directly.
		/// </summary>
		public static string TempPath()
		{
			string tempPath = Path.GetTempPath();

			if (tempPath == null)
				return "";

			return tempPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? tempPath : tempPath + Path.DirectorySeparatorChar.ToString();
		}

		/// <summary>
		/// An assembly loaded from bytes has an empty Location, so null is returned. A relative
		/// filename is resolved against the assembly's directory, and null is returned when no such
		/// file exists.
		/// </summary>
		public static string FindFileAtTheSameLocation(Assembly currentAssembly, string filename)
		{
			if (currentAssembly.Location.Length == 0)
				return null;

			FileInfo assemblyFile = new FileInfo(currentAssembly.Location);

			if (assemblyFile.Exists)
			{
				filename = Path.Combine(assemblyFile.DirectoryName, filename);
				log.Info(MethodBase.GetCurrentMethod().Name + ": Filename is " + filename);

				if (File.Exists(filename))
					return filename;
			}

			return null;
		}

		/// <summary>
		/// Returns null when the file is not beside the given assembly; otherwise the found path is
		/// loaded with Assembly.LoadFile.
		/// </summary>
		public static Assembly FindAtTheSameLocation(Assembly currentAssembly, string otherAssemblyName)
		{
			string filename = FindFileAtTheSameLocation(currentAssembly, otherAssemblyName);

			if (filename != null)
				return Assembly.LoadFile(filename);

			return null;
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
