namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Common base of a single undo entry (BplUndoManagerItem) and a list of entries
  /// (BplUndoManagerItems): the undo type and the text shown for the step.
  /// </summary>
  public class BplUndoManagerBaseItem
  {
    protected BplUndoType m_type;
    protected string m_undoText;

    public BplUndoManagerBaseItem(BplUndoType type)
    {
      m_type = type;
    }

    public BplUndoManagerBaseItem(BplUndoType type, string undoText)
    {
      m_type = type;
      m_undoText = undoText;
    }
  }
}
