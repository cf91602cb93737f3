/*
 * Converts paper sizes between the printing library's hundredths of an inch and a millimetre-based
 * subclass, and parses a size from text.
 */
using SoldeVex.Utilities;
using System;
using System.Drawing.Printing;

namespace SoldeVex.Bahnplan
{
	/// <summary>
	/// Width and Height of this subclass hold millimetres, while the base PaperSize holds
	/// hundredths of an inch.
	/// </summary>
	public class BplPaperSize : PaperSize
	{
		public static readonly float Inch2MM = 25.4f;
		public static readonly float Inch100th2mm = Inch2MM / 100f;
		public static readonly float MM2Inch = 1 / Inch2MM;
		/// <summary>
		/// MM2Inch100th is 100 / 25.4, about 3.937 hundredths of an inch per millimetre.
		/// </summary>
		public static readonly float MM2Inch100th = 100 * MM2Inch;

		public BplPaperSize() { }
		/// <summary>
		/// Copies the fields with no unit conversion; a true fExchangeWH swaps width and height,
		/// while null or false keeps them.
		/// </summary>
		public BplPaperSize(BplPaperSize bpsSource, bool? fExchangeWH = null)
		{
			PaperName = bpsSource.PaperName;
			Height = bpsSource.Height;
			RawKind = bpsSource.RawKind;
			Width = bpsSource.Width;
			if (fExchangeWH != null && fExchangeWH.Value)
			{
				Height = bpsSource.Width;
				Width = bpsSource.Height;
			}
		}

		public static BplPaperSize Copy(PaperSize psSource, bool? fExchangeWH = null)
		{
			if (psSource == null)
				return null;

			// Hundredths of an inch to millimetres, rounded: a width of 827 gives 827 / 3.937 ≈
			// 210.06, so 210.
			int width = (int)Math.Round(psSource.Width / BplPaperSize.MM2Inch100th, 0);
			int height = (int)Math.Round(psSource.Height / BplPaperSize.MM2Inch100th, 0);

			BplPaperSize bpsRet = new BplPaperSize()
			{
				PaperName = psSource.PaperName,
				RawKind = psSource.RawKind,
				Height = height,
				Width = width
			};

			if (fExchangeWH != null && fExchangeWH.Value)
			{
				bpsRet.Height = width;
				bpsRet.Width = height;
			}

			return bpsRet;
		}

		public static PaperSize Copy(BplPaperSize bpsSource, bool? fExchangeWH = null)
		{
			if (bpsSource == null)
				return null;

			// Millimetres back to hundredths of an inch, rounded: 210 × 3.937 ≈ 826.8 gives 827.
			// The swap is applied after the conversion.
			int width = (int)Math.Round(bpsSource.Width * BplPaperSize.MM2Inch100th, 0);
			int height = (int)Math.Round(bpsSource.Height * BplPaperSize.MM2Inch100th, 0);

			PaperSize psRet = new PaperSize()
			{
				PaperName = bpsSource.PaperName,
				RawKind = bpsSource.RawKind,
				Height = height,
				Width = width
			};

			if (fExchangeWH != null && fExchangeWH.Value)
			{
				psRet.Height = width;
				psRet.Width = height;
			}

			return psRet;
		}

		/// <summary>
		/// Parses text such as "A4 H=297 B=210": splitting on spaces and '=' yields A4, H, 297, B,
		/// 210, so the height is 297, the width is 210, and the tokens before the first marker give
		/// the name A4. W is looked for only when there is no B. The numbers are copied
		/// unconverted, and RawKind is 0. With no H, B or W token, iFirstFree stays at 1000 and
		/// null is returned.
		/// </summary>
		public static PaperSize PaperSizeFromString(string paperSize)
		{
			if (string.IsNullOrEmpty(paperSize))
				return null;

			int height = 0;
			int width = 0;
			string[] sl = paperSize.Split(' ', '=');
			int iFirstFree = 1000;
			int iH, iB;
			if ((iH = sl.IndexOf("H")) != -1)
			{
				// The token after H is the value; H as the last token leaves the height at 0.
				if (iH + 1 < sl.Length)
					height = sl[iH + 1].ToInt32(height);
				iFirstFree = Math.Min(iH, iFirstFree);
			}
			if ((iB = sl.IndexOf("B")) != -1 || (iB = sl.IndexOf("W")) != -1)
			{
				if (iB + 1 < sl.Length)
					width = sl[iB + 1].ToInt32(width);
				iFirstFree = Math.Min(iB, iFirstFree);
			}
			if (iFirstFree < sl.Length)
			{
				string paperName = null;
				// When a marker is the first token, the loop does not run and the paper name stays
				// null.
				for (int i = 0; i < iFirstFree; i++)
					paperName += sl[i] + ' ';
				paperName = paperName?.TrimEnd();
				return new PaperSize()
				{
					PaperName = paperName,
					RawKind = 0,
					Height = height,
					Width = width
				};
			}
			return null;
		}
	}
}
