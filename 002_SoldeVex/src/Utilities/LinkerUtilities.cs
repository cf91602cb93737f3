/*
 * Reads the linker timestamp from the assembly file's PE header and returns it as local time, or
 * null on any failure. The first 2048 bytes are read, and byte 60 gives the PE header offset. The
 * seconds since 1970 are read at 8 bytes past that offset.
 */
using System;
using System.IO;
using System.Reflection;

namespace SoldeVex.Utilities
{
	public static class LinkerUtilities
	{
		public static DateTime? RetrieveTimestamp(Assembly assembly)
		{
			string filePath = assembly.Location;
			const int c_PeHeaderOffset = 60;
			const int c_LinkerTimestampOffset = 8;
			byte[] b = new byte[2048];
			Stream s = null;

			try
			{
				s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				s.Read(b, 0, 2048);
				int i = BitConverter.ToInt32(b, c_PeHeaderOffset);
				int secondsSince1970 = BitConverter.ToInt32(b, i + c_LinkerTimestampOffset);
				DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
				dt = dt.AddSeconds(secondsSince1970);
				// The local UTC offset is added with its minutes.
				dt = dt.Add(TimeZone.CurrentTimeZone.GetUtcOffset(dt));
				return dt;
			}
			catch
			{ /* nothing to do */	}
			finally
			{
				if (s != null)
				{
					s.Close();
				}
			}

			return null;
		}
	}
}
