using System;
using System.Runtime.InteropServices;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Memory helpers of EncryptTextFile, which wipes its pinned key strings after use.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// Fills length bytes at destination with zeros (the job of the Windows RtlZeroMemory,
		/// done here in managed code so that it runs everywhere).
		/// </summary>
		internal static void ZeroMemory(IntPtr destination, int length)
		{
			Marshal.Copy(new byte[length], 0, destination, length);
		}
	}
}
