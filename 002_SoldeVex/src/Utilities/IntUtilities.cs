/*
 * Tests whether an int equals any of the listed values; a null list or an empty list gives false.
 */
namespace SoldeVex.Utilities
{
  public class IntUtilities
  {
    public static bool IsOneOf(int val, params int[] intvals)
    {
      if (intvals != null)
      {
        foreach (int i in intvals)
          if (val == i) return true;

      }
      return false;
    }

  } // End of class IntUtilities
}
