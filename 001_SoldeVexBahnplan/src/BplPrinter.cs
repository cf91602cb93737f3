/*
 * Holds one printer's settings and copies them deeply: each settings object is rebuilt field by
 * field, so a copy shares no mutable instance with its source. A resolution without usable values
 * can be filled in from the printer's device context through GDI calls. Margins are kept in
 * millimetres in BplMargins and converted to hundredths of an inch by Copy2Margin.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace SoldeVex.Bahnplan
{
	public class BplPrinter
	{
		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

		[DllImport("gdi32.dll")]
		private static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		private static extern int GetDeviceCaps(IntPtr hdc, int capindex);

		public string Name = null;
		public PrinterResolution Resolution = null;
		public PrinterResolution ResolutionValues = null;
		public PaperSize PaperSize = null;
		public PaperSource PaperSource = null;
		public BplMargins Margins;

		public BplPrinter(string printerName)
		{
			Name = printerName;
		}

		/// <summary>
		/// bplPrinter must not be null, since its Name is read before anything else.
		/// </summary>
		public BplPrinter(BplPrinter bplPrinter)
			: this(bplPrinter.Name)
		{
			Resolution = BplPrinter.Copy(bplPrinter.Resolution);
			ResolutionValues = BplPrinter.Copy(bplPrinter.ResolutionValues);
			// A plain PaperSize is converted from hundredths of an inch to millimetres while it is
			// copied; a BplPaperSize already holds millimetres and is copied unchanged.
			PaperSize = bplPrinter.PaperSize is BplPaperSize bplPaperSize ? new BplPaperSize(bplPaperSize) : BplPaperSize.Copy(bplPrinter.PaperSize);
			PaperSource = BplPrinter.Copy(bplPrinter.PaperSource);
			Margins = BplPrinter.Copy(bplPrinter.Margins);
		}

		/// <summary>
		/// Only a non-positive X or Y, such as X = -1, triggers two GetDeviceCaps queries that
		/// overwrite both values; if CreateDC fails, the copy is returned unchanged.
		/// printerResolution must not be null, because its copy is dereferenced at once. The
		/// caller's object is never modified.
		/// </summary>
		public static unsafe PrinterResolution GetResolutionValues(string printerName, PrinterResolution printerResolution)
		{
			PrinterResolution prRet = BplPrinter.Copy(printerResolution);
			if (prRet.X <= 0 || prRet.Y <= 0)
			{
				IntPtr hdc;
				if ((hdc = BplPrinter.CreateDC(null, printerName, null, IntPtr.Zero)) != IntPtr.Zero)
				{
					prRet.X = BplPrinter.GetDeviceCaps(hdc, 88);
					prRet.Y = BplPrinter.GetDeviceCaps(hdc, 90);
					// The device context is created only for these two reads and is released right
					// after them.
					BplPrinter.DeleteDC(hdc);
				}
			}
			return prRet;
		}

		public static PrinterResolution Copy(PrinterResolution prSource)
		{
			if (prSource == null)
				return null;
			return new PrinterResolution()
			{
				Kind = prSource.Kind,
				X = prSource.X,
				Y = prSource.Y
			};
		}

		public static PaperSource Copy(PaperSource psSource)
		{
			if (psSource == null)
				return null;
			return new PaperSource()
			{
				SourceName = psSource.SourceName,
				RawKind = psSource.RawKind
			};
		}

		public static BplMargins Copy(BplMargins mgSource)
		{
			if (mgSource == null)
				return null;
			return new BplMargins(mgSource.Left, mgSource.Right, mgSource.Top, mgSource.Bottom);
		}

		/// <summary>
		/// Millimetres to hundredths of an inch, truncated rather than rounded: 10 mm × 3.937 =
		/// 39.37 gives 39.
		/// </summary>
		public static Margins Copy2Margin(BplMargins mgSource)
		{
			if (mgSource == null)
				return null;
			return new Margins(
				(int)(mgSource.Left * BplPaperSize.MM2Inch100th),
				(int)(mgSource.Right * BplPaperSize.MM2Inch100th),
				(int)(mgSource.Top * BplPaperSize.MM2Inch100th),
				(int)(mgSource.Bottom * BplPaperSize.MM2Inch100th));
		}
	}

	/// <summary>
	/// Holds margins in millimetres, as the conversion in Copy2Margin shows.
	/// </summary>
	public class BplMargins
	{
		public float Left;
		public float Right;
		public float Top;
		public float Bottom;

		public BplMargins(float left, float right, float top, float bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}
	}
}
