// Stand-in for the C++ standard library's template internals the module calls: basic_string
// (narrow ey, wide gz: 16-byte inline buffer, pointer at +0 beyond it, size +16, capacity +20),
// list (head node, size), map<CString, CString> tree (24-byte nodes), vector<CString> growth and
// the debug iterator base.
using System;

internal unsafe partial class Module1
{
    // es: element size, 1 narrow or 2 wide; the inline buffer holds 16 / es elements.
    private static byte* StrText(byte* s, uint es)
    {
        return *(uint*)(s + 20) >= 16u / es ? (byte*)*(int*)s : s;
    }

    private static void StrEos(byte* s, uint es, uint size)
    {
        *(int*)(s + 16) = (int)size;
        byte* text = StrText(s, es);
        for (uint i = 0; i < es; i++)
        {
            text[size * es + i] = 0;
        }
    }

    private static void StrTidy(byte* s, uint es, bool built, uint newSize)
    {
        if (built && *(uint*)(s + 20) >= 16u / es)
        {
            byte* heap = (byte*)*(int*)s;
            if (newSize != 0)
            {
                memmove(s, heap, newSize * es);
            }
            delete(heap);
        }
        *(int*)(s + 20) = (int)(16u / es - 1);
        StrEos(s, es, newSize);
    }

    /// <summary>Makes room for newSize elements keeping the text; false when newSize is 0.</summary>
    private static bool StrGrow(byte* s, uint es, uint newSize)
    {
        if (newSize >= uint.MaxValue / es)
        {
            throw new ArgumentException("string too long");
        }
        uint capacity = *(uint*)(s + 20);
        if (capacity < newSize)
        {
            uint newCapacity = Math.Max(newSize | (16u / es - 1), Math.Min(capacity + capacity / 2, uint.MaxValue / es - 1));
            byte* block = (byte*)@new((newCapacity + 1) * es);
            if (block == null)
            {
                klr();
            }
            uint size = *(uint*)(s + 16);
            memmove(block, StrText(s, es), size * es);
            if (capacity >= 16u / es)
            {
                delete((void*)*(int*)s);
            }
            *(int*)s = (int)block;
            for (int i = 4; i < 16; i++)
            {
                s[i] = 0;
            }
            *(int*)(s + 20) = (int)newCapacity;
            StrEos(s, es, size);
        }
        else if (newSize == 0)
        {
            StrEos(s, es, 0);
        }
        return newSize != 0;
    }

    private static byte* StrAssign(byte* s, uint es, byte* source, uint count)
    {
        byte* text = StrText(s, es);
        if (source >= text && source < text + *(uint*)(s + 16) * es)
        {
            return StrAssign(s, es, s, (uint)(source - text) / es, count);
        }
        if (StrGrow(s, es, count))
        {
            memmove(StrText(s, es), source, count * es);
            StrEos(s, es, count);
        }
        return s;
    }

    private static byte* StrAssign(byte* s, uint es, byte* right, uint offset, uint count)
    {
        uint size = *(uint*)(right + 16);
        if (size < offset)
        {
            throw new ArgumentOutOfRangeException("offset", "invalid string position");
        }
        count = Math.Min(count, size - offset);
        if (s == right)
        {
            memmove(StrText(s, es), StrText(s, es) + offset * es, count * es);
            StrEos(s, es, count);
        }
        else if (StrGrow(s, es, count))
        {
            memmove(StrText(s, es), StrText(right, es) + offset * es, count * es);
            StrEos(s, es, count);
        }
        return s;
    }

    /// <summary>string::_Tidy: frees a separate buffer (keeping newSize characters if built) and
    /// leaves newSize characters in the inline buffer.</summary>
    internal static void flc(std.ey* self, bool built, uint newSize)
    {
        StrTidy((byte*)self, 1u, built, newSize);
    }

    /// <summary>string::assign(text, count); text may lie inside the string itself.</summary>
    internal static std.ey* fla(std.ey* self, sbyte* text, uint count)
    {
        return (std.ey*)StrAssign((byte*)self, 1u, (byte*)text, count);
    }

    /// <summary>string::assign(right, offset, count): at most count characters from offset.</summary>
    internal static std.ey* fla(std.ey* self, std.ey* right, uint offset, uint count)
    {
        return (std.ey*)StrAssign((byte*)self, 1u, (byte*)right, offset, count);
    }

    internal static void fuf(gz* self, bool built, uint newSize)
    {
        StrTidy((byte*)self, 2u, built, newSize);
    }

    internal static gz* fuq(gz* self, gz* right, uint offset, uint count)
    {
        return (gz*)StrAssign((byte*)self, 2u, (byte*)right, offset, count);
    }

    /// <summary>list::_Buynode: a 16-byte node (next, prev, value); null links point at itself.</summary>
    internal static vt* fvo(ul* self, uint next, uint prev)
    {
        byte* node = (byte*)@new(16u);
        if (node == null)
        {
            klr();
        }
        *(int*)node = next != 0 ? (int)next : (int)node;
        *(int*)(node + 4) = prev != 0 ? (int)prev : (int)node;
        return (vt*)node;
    }

    /// <summary>list&lt;CDataSetColData&gt;::_Tidy: destroys every element and the head node.</summary>
    internal static void ful(tt* self)
    {
        byte* head = (byte*)*(int*)self;
        if (head == null)
        {
            return;
        }
        for (byte* node = (byte*)*(int*)head; node != head;)
        {
            byte* next = (byte*)*(int*)node;
            fro((CDataSetColData*)(node + 8));
            delete(node);
            node = next;
        }
        delete(head);
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
    }

    /// <summary>_Iterator_base12 assignment: adopts the right iterator's container proxy.</summary>
    internal static void fgq(std._Iterator_base12* self, std._Iterator_base12* right)
    {
        *(int*)self = *(int*)right;
    }

    // Tree nodes: left +0, parent +4, right +8, color +12 (0 red, 1 black), is-head +13, value +16.
    private static byte* TreeLeft(byte* node) => (byte*)*(int*)node;
    private static byte* TreeParent(byte* node) => (byte*)*(int*)(node + 4);
    private static byte* TreeRight(byte* node) => (byte*)*(int*)(node + 8);

    private static void TreeNext(int* iterator)
    {
        byte* node = (byte*)*iterator;
        if (node[13] != 0)
        {
            return;
        }
        if (TreeRight(node)[13] == 0)
        {
            for (node = TreeRight(node); TreeLeft(node)[13] == 0; node = TreeLeft(node))
            {
            }
        }
        else
        {
            byte* parent;
            while ((parent = TreeParent(node))[13] == 0 && node == TreeRight(parent))
            {
                node = parent;
            }
            node = parent;
        }
        *iterator = (int)node;
    }

    /// <summary>Tree iterator ++ (zk nodes).</summary>
    internal static void ggl(std.zr* self)
    {
        TreeNext((int*)self);
    }

    /// <summary>Tree iterator ++ (zh nodes).</summary>
    internal static void ggn(std.zs* self)
    {
        TreeNext((int*)self);
    }

    /// <summary>Tree iterator --: from the end it moves to the largest element.</summary>
    internal static void gsi(std.zs* self)
    {
        byte* node = (byte*)*(int*)self;
        if (node[13] != 0)
        {
            node = TreeRight(node);
        }
        else if (TreeLeft(node)[13] == 0)
        {
            for (node = TreeLeft(node); TreeRight(node)[13] == 0; node = TreeRight(node))
            {
            }
        }
        else
        {
            byte* parent;
            while ((parent = TreeParent(node))[13] == 0 && node == TreeLeft(parent))
            {
                node = parent;
            }
            if (node[13] == 0)
            {
                node = parent;
            }
        }
        *(int*)self = (int)node;
    }

    private static void TreeErase(byte* node)
    {
        while (node[13] == 0)
        {
            TreeErase(TreeRight(node));
            byte* left = TreeLeft(node);
            kku((ATL.cf*)(node + 16));
            kku((ATL.cf*)(node + 20));
            delete(node);
            node = left;
        }
    }

    /// <summary>map&lt;CString, CString&gt; destructor: every node and the head node.</summary>
    internal static void gqy(std.afb* self)
    {
        byte* head = (byte*)*(int*)self;
        if (head == null)
        {
            return;
        }
        TreeErase(TreeParent(head));
        delete(head);
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
    }

    /// <summary>lower_bound: the first node whose key is not less than the key, else the head.</summary>
    internal static int grv(std.afb* self, ATL.cf* key)
    {
        byte* head = (byte*)*(int*)self;
        byte* where = head;
        for (byte* node = TreeParent(head); node[13] == 0;)
        {
            if (kma((ATL.cf*)(node + 16), kks((ATL.fq*)key)) < 0)
            {
                node = TreeRight(node);
            }
            else
            {
                where = node;
                node = TreeLeft(node);
            }
        }
        return (int)where;
    }

    /// <summary>std::_Nil_obj, the tag passed to the tree's insert.</summary>
    internal static std._Nil cqp;

    /// <summary>std::_Tree::_Buyheadnode: a 24-byte head node linked to itself, black, nil.</summary>
    internal static int gsg(std.zt* self)
    {
        byte* node = (byte*)@new(24u);
        *(int*)node = (int)node;
        *(int*)(node + 4) = (int)node;
        *(int*)(node + 8) = (int)node;
        node[12] = 1;
        node[13] = 1;
        return (int)node;
    }

    /// <summary>_Buynode: a red node linked to the head, holding a copy of the pair.</summary>
    internal static std.zh* gtj(std.zm* self, std.zg* value)
    {
        byte* node = (byte*)@new(24u);
        if (node == null)
        {
            klr();
        }
        int head = *(int*)self;
        *(int*)node = head;
        *(int*)(node + 4) = head;
        *(int*)(node + 8) = head;
        kkt((ATL.cf*)(node + 16), (ATL.cf*)value);
        kkt((ATL.cf*)(node + 20), (ATL.cf*)((byte*)value + 4));
        return (std.zh*)node;
    }

    private static void TreeRotate(byte* head, byte* node, bool left)
    {
        int near = left ? 8 : 0;
        int far = left ? 0 : 8;
        byte* pivot = (byte*)*(int*)(node + near);
        byte* inner = (byte*)*(int*)(pivot + far);
        *(int*)(node + near) = (int)inner;
        if (inner[13] == 0)
        {
            *(int*)(inner + 4) = (int)node;
        }
        byte* parent = TreeParent(node);
        *(int*)(pivot + 4) = (int)parent;
        if (node == TreeParent(head))
        {
            *(int*)(head + 4) = (int)pivot;
        }
        else
        {
            *(int*)(parent + (node == TreeLeft(parent) ? 0 : 8)) = (int)pivot;
        }
        *(int*)(pivot + far) = (int)node;
        *(int*)(node + 4) = (int)pivot;
    }

    /// <summary>
    /// insert(hint, pair): the pair goes in unless its key is there; result is the element with
    /// that key. The hint only speeds the search up, so it is not needed to place the pair.
    /// </summary>
    internal static std.zo* gsq(std.afb* self, std.zo* result, std.zq where, std.zg* value, std._Nil newNode)
    {
        byte* head = (byte*)*(int*)self;
        byte* found = (byte*)grv(self, (ATL.cf*)value);
        if (found[13] == 0 && kma((ATL.cf*)value, kks((ATL.fq*)(found + 16))) >= 0)
        {
            *(int*)result = (int)found;
            return result;
        }
        byte* node = (byte*)gtj((std.zm*)self, value);
        byte* parent = head;
        bool addLeft = true;
        for (byte* at = TreeParent(head); at[13] == 0; at = addLeft ? TreeLeft(at) : TreeRight(at))
        {
            parent = at;
            addLeft = kma((ATL.cf*)value, kks((ATL.fq*)(at + 16))) < 0;
        }
        *(int*)(node + 4) = (int)parent;
        *(int*)((nint)self + 4) += 1;
        if (parent == head)
        {
            *(int*)head = *(int*)(head + 4) = *(int*)(head + 8) = (int)node;
        }
        else if (addLeft)
        {
            *(int*)parent = (int)node;
            if (parent == TreeLeft(head))
            {
                *(int*)head = (int)node;
            }
        }
        else
        {
            *(int*)(parent + 8) = (int)node;
            if (parent == TreeRight(head))
            {
                *(int*)(head + 8) = (int)node;
            }
        }
        for (byte* x = node; TreeParent(x)[13] == 0 && TreeParent(x)[12] == 0;)
        {
            byte* p = TreeParent(x);
            byte* g = TreeParent(p);
            bool onLeft = p == TreeLeft(g);
            byte* uncle = onLeft ? TreeRight(g) : TreeLeft(g);
            if (uncle[13] == 0 && uncle[12] == 0)
            {
                p[12] = 1;
                uncle[12] = 1;
                g[12] = 0;
                x = g;
                continue;
            }
            if (x == (onLeft ? TreeRight(p) : TreeLeft(p)))
            {
                x = p;
                TreeRotate(head, x, onLeft);
            }
            TreeParent(x)[12] = 1;
            g = TreeParent(TreeParent(x));
            g[12] = 0;
            TreeRotate(head, g, !onLeft);
        }
        TreeParent(head)[12] = 1;
        *(int*)result = (int)node;
        return result;
    }

    /// <summary>vector&lt;CString&gt;::_Reserve: makes room for count more elements.</summary>
    internal static void ivl(std.ano* self, uint count)
    {
        if (ivn(self) >= count)
        {
            return;
        }
        uint size = ivo(self);
        if (ivp(self) - size < count)
        {
            throw new ArgumentException("vector<T> too long");
        }
        uint capacity = ivq(self, size + count);
        byte* first = (byte*)*(int*)self;
        byte* block = (byte*)ivu((std.aok*)self, capacity);
        iwl((ATL.cf*)first, (ATL.cf*)*(int*)((nint)self + 4), (ATL.cf*)block, (std.aok*)self);
        for (uint i = 0; i < size; i++)
        {
            kku((ATL.cf*)(first + i * 4));
        }
        delete(first);
        *(int*)self = (int)block;
        *(int*)((nint)self + 4) = (int)(block + size * 4);
        *(int*)((nint)self + 8) = (int)(block + capacity * 4);
    }

    /// <summary>Copy-constructs [first, last) into raw memory at dest; on a failure the copies made
    /// so far are destroyed. Returns the end of the copies.</summary>
    internal static ATL.cf* iwo(ATL.cf* first, ATL.cf* last, ATL.cf* dest, std.aok* allocator, ATL.cf* valueType, std._Nonscalar_ptr_iterator_tag tag)
    {
        byte* next = (byte*)dest;
        try
        {
            for (byte* from = (byte*)first; from != (byte*)last; from += 4, next += 4)
            {
                iwc(allocator, (ATL.cf*)next, (ATL.cf*)from);
            }
        }
        catch
        {
            for (byte* made = (byte*)dest; made != next; made += 4)
            {
                kku((ATL.cf*)made);
            }
            throw;
        }
        return (ATL.cf*)next;
    }
}
