/*
 * Queries Windows for the current memory state through GlobalMemoryStatusEx. GetMemoryStatus
 * returns each figure as a labelled text line: the memory load as a percentage, and the physical,
 * page-file and virtual sizes in bytes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace SoldeVex.Utilities
{
	public class MemoryStatus
	{

		/// <summary>
		/// Sequential layout keeps the fields in the same order as the native structure, so the
		/// values land in the right members.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MEMORYSTATUSEX
		{
			public uint dwLength;
			public uint dwMemoryLoad;
			public ulong dwTotalPhys;
			public ulong dwAvailPhys;
			public ulong dwTotalPageFile;
			public ulong dwAvailPageFile;
			public ulong dwTotalVirtual;
			public ulong dwAvailVirtual;
			public ulong ullAvailExtendedVirtual;
		}
		
		[System.Runtime.InteropServices.DllImport("Kernel32.dll")]
		public static extern void GlobalMemoryStatusEx(ref MEMORYSTATUSEX lpBuffer);

		[System.Runtime.InteropServices.DllImport("Kernel32.dll")]
		public static extern int GetSystemMemoryDivision(ref uint lpdwStorePages, ref uint lpdwRamPages, ref uint lpdwPageSize);

		public string[] GetMemoryStatus()
		{
			MEMORYSTATUSEX memStatusex = new MEMORYSTATUSEX();
			// The native call needs dwLength set to the structure's size before it fills the rest.
			memStatusex.dwLength = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(MEMORYSTATUSEX));
			GlobalMemoryStatusEx(ref memStatusex);

			List<string> memoryStatus = new List<string>();

			memoryStatus.Add("Memory Load: " + memStatusex.dwMemoryLoad.ToString());
			memoryStatus.Add("Total Physical: " + memStatusex.dwTotalPhys.ToString());
			memoryStatus.Add("Avail Physical: " + memStatusex.dwAvailPhys.ToString());
			memoryStatus.Add("Total Page File: " + memStatusex.dwTotalPageFile.ToString());
			memoryStatus.Add("Avail Page File: " + memStatusex.dwAvailPageFile.ToString());
			memoryStatus.Add("Total Virtual: " + memStatusex.dwTotalVirtual.ToString());
			memoryStatus.Add("Avail Virtual: " + memStatusex.dwAvailVirtual.ToString());
			memoryStatus.Add("Avail Virtual Ex: " + memStatusex.ullAvailExtendedVirtual.ToString());

			return memoryStatus.ToArray();
		}
	}    
}
