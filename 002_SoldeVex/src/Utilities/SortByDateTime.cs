/*
 * Pairs a timestamp with user data and a file size for sorting. CompareTo looks only at DateTime,
 * so the earlier entry sorts first and Userdata and Filesize are ignored.
 */
using System;

namespace SoldeVex.Utilities
{
  public class SortByDateTime : IComparable
  {
    public DateTime DateTime;
    public object Userdata;
    public long Filesize;

    public SortByDateTime(DateTime dtm, object obj, long filesize = 0)
    {
      DateTime = dtm;
      Userdata = obj;
      Filesize = filesize;
    }

    int IComparable.CompareTo(object @object) 
    {
      TimeSpan ts = this.DateTime - (@object as SortByDateTime).DateTime;
      return ts.TotalMilliseconds == 0d ? 0 : ts.TotalMilliseconds > 0d ? 1 : -1;
    }
  }
}
