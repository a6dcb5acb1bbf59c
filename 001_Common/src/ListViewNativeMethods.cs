/*
 * Declares Win32 list-view message numbers and flags, and the LVITEM layout for interop calls,
 * where the sequential field order must match the native structure.
 */
using System;
using System.Runtime.InteropServices;

namespace FenvaLio.SightMax
{

	public enum LV_CONST
	{
		LVM_FIRST = 0x1000,

		LVM_GETITEM = (LVM_FIRST + 5),
		LVM_SETITEM = (LVM_FIRST + 6),
		/// <summary>
		/// 0x1000 + 54 gives 0x1036.
		/// </summary>
		LVM_SETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 54),
		LVM_GETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 55),
		/// <summary>
		/// LVS_EX_SUBITEMIMAGES and LVIF_IMAGE are both 2 but apply to different fields.
		/// </summary>
		LVS_EX_SUBITEMIMAGES = 0x00000002,

		LVIF_IMAGE = 0x00000002
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct LVITEM
	{
		public Int32 Mask;
		public Int32 Item;
		public Int32 SubItem;
		public Int32 State;
		public Int32 StateMask;
		public IntPtr Text;
		public Int32 TextMax;
		public Int32 Image;
		public Int32 Param;
		public Int32 Indent;
	}
}
