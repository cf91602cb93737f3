/*
 * Returns the first installed GDI+ image encoder whose MIME type exactly matches the given string,
 * such as "image/jpeg", or null.
 */
using log4net;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.Win32;
using SoldeVex.Utilities;

namespace SoldeVex.Utilities
{
	public class ImageUtilities
	{
		public static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0 ; j < encoders.Length ; ++j)
			{
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}
	}
}
