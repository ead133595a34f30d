// Stand-in for the host application's table classes (XRows, CLcollTbl, CTableColl, CLcollTraversal)
// with their rows (IXRow) and MFC's runtime class of them, as native blocks read by offset.
using System;
using System.Collections.Generic;

internal struct XRows { internal struct Iterator { } }

internal unsafe partial class Module1
{
    // A table object: +0 its CRuntimeClass (in place of the vtable whose GetRuntimeClass gives it),
    // +4 column count, +8 column names (CString slots), +12 row count, +16 its rows (IXRow*).
    // A row (IXRow): +8 its cells (CString slots, one a column), +12 the table it belongs to.
    private static readonly Dictionary<string, int> hostClasses = new Dictionary<string, int>();

    /// <summary>The runtime class of that name; its first field points to the name.</summary>
    internal static CRuntimeClass* HostRuntimeClass(string name)
    {
        int slot;
        hostClasses.TryGetValue(name, out slot);
        CRuntimeClass* runtimeClass = RuntimeClass(ref slot, name, null);
        hostClasses[name] = slot;
        return runtimeClass;
    }

    /// <summary>Builds a host table object of the named class; each row has a cell a column.</summary>
    internal static CObject* NewHostTable(string className, IList<string> columns, IList<string[]> rows)
    {
        int* table = (int*)@new(20u);
        table[0] = (int)HostRuntimeClass(className);
        table[1] = columns.Count;
        table[2] = (int)@new((uint)(4 * columns.Count));
        for (int c = 0; c < columns.Count; c++)
        {
            ((int*)table[2])[c] = NewCStringText(columns[c]);
        }
        table[3] = rows.Count;
        table[4] = (int)@new((uint)(4 * rows.Count));
        for (int r = 0; r < rows.Count; r++)
        {
            IXRow* row = (IXRow*)@new(16u);
            IXRow_Ctor(row, 0u);
            int* cells = (int*)@new((uint)(4 * columns.Count));
            for (int c = 0; c < columns.Count; c++)
            {
                cells[c] = NewCStringText(rows[r][c]);
            }
            *(int*)((nint)row + 8) = (int)cells;
            *(int*)((nint)row + 12) = (int)table;
            ((int*)table[4])[r] = (int)row;
        }
        return (CObject*)table;
    }

    internal static CRuntimeClass* CObject_GetRuntimeClass(CObject* data)
    {
        return (CRuntimeClass*)*(int*)data;
    }

    internal static int HostTable_ColumnCount(CObject* table)
    {
        return *(int*)((nint)table + 4);
    }

    internal static sbyte* HostTable_ColumnName(CObject* table, int column)
    {
        return kks((ATL.fq*)(*(int*)((nint)table + 8) + 4 * column));
    }

    internal static int HostTable_RowCount(CObject* table)
    {
        return *(int*)((nint)table + 12);
    }

    internal static IXRow* HostTable_Row(CObject* table, int row)
    {
        return (IXRow*)((int*)*(int*)((nint)table + 16))[row];
    }

    internal static sbyte* IXRow_GetText(IXRow* row, int column)
    {
        return kks((ATL.fq*)(*(int*)((nint)row + 8) + 4 * column));
    }

    /// <summary>IXRow's destructor: frees its cells.</summary>
    internal static void klh(IXRow* row)
    {
        int* cells = (int*)*(int*)((nint)row + 8);
        if (cells != null)
        {
            for (int c = HostTable_ColumnCount((CObject*)*(int*)((nint)row + 12)) - 1; c >= 0; c--)
            {
                klx((ATL.fq*)(cells + c));
            }
            delete(cells);
        }
        *(int*)((nint)row + 8) = 0;
        *(int*)((nint)row + 12) = 0;
    }
}
