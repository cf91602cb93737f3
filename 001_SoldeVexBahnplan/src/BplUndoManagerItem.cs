/*
 * Records undoable edits as items holding one object, an id list, an object array, or a reflected
 * member with the value to pass back. Each constructor fills m_undoText with a readable
 * description. Invoke skips Create and Delete; for any other type it calls the stored member on
 * the stored object with the stored value. BplUndoManagerItems groups several items under
 * UndoItemList so they can be kept as one entry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace SoldeVex.Bahnplan;

public class BplUndoManagerItem : BplUndoManagerBaseItem
{
    public delegate void Callback(object[] values);

    private readonly MethodBase m_methodBase;
    private readonly object m_object;
    private readonly object m_value;

    public BplUndoManagerItem(BplUndoType type, object obj) : base(type)
    {
        m_object = obj;
        // A Create item is described as "Delete", and any other type as "Recreate", followed by
        // the object's ToString text.
        m_undoText = ((m_type == BplUndoType.Create ? "Delete " : "Recreate ") + " -> ") + m_object;
    }

    public BplUndoManagerItem(BplUndoType type, int[] idList) : base(type)
    {
        m_object = idList;
        // CreatedIdList is counted as imported objects, and any other type as deleted ones.
        m_undoText = ("Anzahl der " + (m_type == BplUndoType.CreatedIdList ? "importierten " : "gelöschten ")) +
                     " Objekte: " + idList.Length;
    }

    public BplUndoManagerItem(BplUndoType type, object[] objectList) : base(type)
    {
        m_object = objectList;
        switch (type)
        {
            case BplUndoType.TrackSplit:
                break;
            case BplUndoType.TrackCombine:
                break;
        }
    }

    public BplUndoManagerItem(MethodBase methodBase, object obj, object val, string undoText) :
        base(BplUndoType.MethodBase, undoText)
    {
        m_methodBase = methodBase;
        m_object = obj;
        m_value = val;
        m_undoText = undoText;
    }

    public BplUndoManagerItem(MethodBase methodBase, object obj, object val) : base(BplUndoType.MethodBase)
    {
        m_methodBase = methodBase;
        m_object = obj;
        m_value = val;
        // A setter named set_Length called with 5 gives "obj.Length -> 5". A null value prints as
        // "null".
        m_undoText = obj + "." + m_methodBase.Name.Replace("set_", "") + " -> " +
                     (m_value == null ? "null" : m_value.ToString());
    }

    /// <summary>
    /// Only meaningful when the item was built with a BplBaseItem. For any other object the as-cast
    /// yields null and reading ID throws.
    /// </summary>
    public int ObjectId => (m_object as BplBaseItem).ID;

    public BplUndoType BplUndoManagerType => m_type;

    public void Invoke()
    {
        switch (m_type)
        {
            case BplUndoType.Create:
                break;
            case BplUndoType.Delete:
                break;
            default:
                m_methodBase.Invoke(m_object, new[] { m_value });
                break;
        }
    }

    public void InvokeCreatedIdList()
    {
        foreach (var id in m_object as int[])
        {
        }
    }

    public void InvokeCreate()
    {
        if (m_object != null)
        {
        }
    }

    public void InvokeDelete()
    {
        if (m_object != null)
        {
        }
    }

    public void UndoTrackSplit()
    {
    }

    public void UndoTrackCombine()
    {
    }
}

public class BplUndoManagerItems : BplUndoManagerBaseItem
{
    private readonly List<BplUndoManagerBaseItem> m_items = [];

    public BplUndoManagerItems() :
        base(BplUndoType.UndoItemList)
    {
    }

    /// <summary>
    /// Gives null, not an empty array, when nothing was added. Otherwise it gives a snapshot that
    /// later Add calls do not change.
    /// </summary>
    public BplUndoManagerBaseItem[] BaseItemList => m_items.Count == 0 ? null : m_items.ToArray();

    public void Add(BplUndoManagerBaseItem baseItem)
    {
        m_items.Add(baseItem);
    }
}
