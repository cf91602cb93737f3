namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Undo manager handed to tracks and objects. Nothing records or replays undo steps yet.
  /// </summary>
  public class BplUndoManager
  {
  }
}
