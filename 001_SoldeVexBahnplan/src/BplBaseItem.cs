using System;
using System.Threading;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Base of tracks, objects and points: an id for undo, selection and marking state, a free Tag
  /// slot and the change time that BplPendingChanges reads.
  /// </summary>
  public class BplBaseItem
  {
    private static int s_lastId = 0;

    private readonly int m_id = Interlocked.Increment(ref s_lastId);
    private DateTime m_ignoredChanges = DateTime.MinValue;

    protected BplUndoManager m_bplUndoManager;
    protected bool m_fSelected = false;
    protected bool m_fMarkiert = false;
    protected bool m_fKwVermerk = false;
    /// <summary>
    /// Set by the derived classes on every change of their own data.
    /// </summary>
    protected DateTime m_lastChanges = DateTime.MinValue;

    /// <summary>
    /// Points have no undo manager of their own.
    /// </summary>
    protected BplBaseItem()
    {
    }

    public BplBaseItem(BplUndoManager bplUndoManager)
    {
      m_bplUndoManager = bplUndoManager;
    }

    public int ID
    {
      get { return m_id; }
    }

    public bool Selected
    {
      get { return m_fSelected; }
      set { m_fSelected = value; }
    }

    public bool Markiert
    {
      get { return m_fMarkiert; }
      set { m_fMarkiert = value; }
    }

    /// <summary>
    /// Kreuzweiche-Vermerk: the item is drawn with the grey pens.
    /// </summary>
    public bool KwVermerk
    {
      set { m_fKwVermerk = value; }
    }

    public object Tag { get; set; }

    /// <summary>
    /// True when the item changed after the last call of IgnoreIndividualChanges.
    /// </summary>
    public bool HasIndividualChanges
    {
      get { return m_lastChanges > m_ignoredChanges; }
    }

    public void IgnoreIndividualChanges()
    {
      m_ignoredChanges = m_lastChanges;
    }
  }
}
