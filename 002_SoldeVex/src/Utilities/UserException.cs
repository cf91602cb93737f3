/*
 * Exception types: UserException carries only a message, UserResultException adds an HRESULT
 * exposed as uint, and UserExit derives directly from Exception, not from UserException.
 */
using System;

namespace SoldeVex.Utilities
{
  public class UserException : Exception
  {
    public UserException(string s)
      : base(s)
    {
    }
  }

  public class UserResultException : UserException
  {
    public UserResultException(uint hresult, string s) : base(s) { base.HResult = (int)hresult; }

    public uint HResult { get { return (uint)base.HResult; } }
  }

  public class UserExit : Exception
  {
    public UserExit() : base() { }
    public UserExit(string s) : base(s) { }
  }
}
