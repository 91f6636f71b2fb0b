/*
 * Thin P/Invoke wrappers over the C runtime memcpy and memset for raw memory copies and fills.
 * Callers supply the pointers and sizes, and no bounds checking is done. As with memcpy, source
 * and destination regions must not overlap.
 */
using System;
using System.Runtime.InteropServices;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class FunctionDictionary
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        private unsafe static extern byte* MemCopy(byte* destination, byte* source, int count);

        [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MemSet(IntPtr dest, int value, int count);

        internal static unsafe void CopyBytes(byte* src, int offset, byte* destination, int destinationOffset, int count)
        {
            // Both offsets are in bytes, because the pointers are byte pointers.
            src = src + offset;
            destination = destination + destinationOffset;
            MemCopy(destination, src, count);
        }

        internal static unsafe void CopyInts(int* source, int* destination, int count)
        {
            // Converts an element count to bytes at 4 bytes per int; for example, copying 10 ints
            // moves 40 bytes.
            MemCopy((byte*)destination, (byte*)source, count * 4);
        }

        internal static void FillBytes(IntPtr dest, int value, int count)
        {
            // memset writes only the low byte of value into each of the count bytes, so 0x1FF
            // fills with 0xFF.
            MemSet(dest, value, count);
        }
    }
}
