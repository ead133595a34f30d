// Stand-in for the C++ runtime's operator new and delete: one region mapped below 2 GB, so a
// pointer kept in a signed 4-byte slot of the 32-bit layout reads back (see design.md).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private const long HeapBase = 0x100000;
    private const long HeapSize = 256L << 20;
    private static byte* heapTop;
    private static byte* heapEnd;
    private static readonly Dictionary<long, uint> heapBlocks = new Dictionary<long, uint>();
    private static readonly List<KeyValuePair<long, uint>> heapFree = new List<KeyValuePair<long, uint>>();

    [DllImport("libc", EntryPoint = "mmap", SetLastError = true)]
    private static extern IntPtr libc_mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    private static void MapHeap()
    {
        // PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE.
        for (long address = HeapBase; address + HeapSize <= 0x80000000L; address += HeapSize)
        {
            IntPtr p = libc_mmap(new IntPtr(address), new UIntPtr((ulong)HeapSize), 3, 0x02 | 0x20 | 0x100000, -1, IntPtr.Zero);
            if ((long)p == address)
            {
                heapTop = (byte*)p;
                heapEnd = heapTop + HeapSize;
                return;
            }
        }
        throw new OutOfMemoryException("no room for the native heap below 2 GB");
    }

    internal static void* @new(uint size)
    {
        lock (heapBlocks)
        {
            if (heapTop == null)
            {
                MapHeap();
            }
            uint rounded = (Math.Max(size, 1u) + 7u) & ~7u;
            byte* block = null;
            for (int i = 0; i < heapFree.Count; i++)
            {
                if (heapFree[i].Value >= rounded)
                {
                    block = (byte*)heapFree[i].Key;
                    rounded = heapFree[i].Value;
                    heapFree.RemoveAt(i);
                    break;
                }
            }
            if (block == null)
            {
                if (heapTop + rounded > heapEnd)
                {
                    // When the region is full, this stub returns null, unlike C++ operator new,
                    // which throws std::bad_alloc.
                    return null;
                }
                block = heapTop;
                heapTop += rounded;
            }
            // Every block comes back zero-filled in this stub, while C++ operator new leaves new
            // memory indeterminate.
            for (uint i = 0; i < rounded; i++)
            {
                block[i] = 0;
            }
            heapBlocks[(long)block] = rounded;
            return block;
        }
    }

    internal static void delete(void* pointer)
    {
        if (pointer == null)
        {
            return;
        }
        lock (heapBlocks)
        {
            uint size;
            if (heapBlocks.TryGetValue((long)pointer, out size))
            {
                heapBlocks.Remove((long)pointer);
                heapFree.Add(new KeyValuePair<long, uint>((long)pointer, size));
            }
        }
    }
}
