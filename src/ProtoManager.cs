using System;
using System.Runtime.InteropServices;

/// <summary>
/// Protocol structs to bytes and back through the marshaller, as their StructLayout says.
/// </summary>
public class ProtoManager
{
    public static byte[] StructToBytes(object structure)
    {
        int size = Marshal.SizeOf(structure);
        byte[] bytes = new byte[size];
        IntPtr ptr = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.StructureToPtr(structure, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
        }
        finally
        {
            Marshal.FreeHGlobal(ptr);
        }
        return bytes;
    }

    /// <summary>
    /// Reads a struct of type t from data at offset. Bytes missing at the end of data read as 0.
    /// </summary>
    public static object BytesToStruct(byte[] data, int offset, Type t)
    {
        int size = Marshal.SizeOf(t);
        byte[] buffer = new byte[size];
        Array.Copy(data, offset, buffer, 0, Math.Min(size, data.Length - offset));
        GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        try
        {
            return Marshal.PtrToStructure(handle.AddrOfPinnedObject(), t);
        }
        finally
        {
            handle.Free();
        }
    }
}
