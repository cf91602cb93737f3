/*
 * Carries a ReturnCodes status with optional messages. Messages stays null when only a status is
 * given. The exception constructor keeps only ex.Message under Error. OK builds a new instance on
 * each access, so changing one result never affects another.
 */
namespace SoldeVex.Utilities
{
  public class ReturnCode
  {
    public ReturnCodes Code;
    public string[] Messages;

    public ReturnCode(ReturnCodes status) { Code = status; }
    public ReturnCode(ReturnCodes status, string message) : this(status) { Messages = new string[] { message }; }
    public ReturnCode(ReturnCodes status, string[] messages) : this(status) { Messages = messages; }
    public ReturnCode(System.Exception ex) : this(ReturnCodes.Error, ex.Message) { }

    public static ReturnCode OK { get { return new ReturnCode(ReturnCodes.OK); } }
    public static ReturnCode Error(string message)    { return new ReturnCode(ReturnCodes.Error, message); }
    public static ReturnCode Error(string[] messages) { return new ReturnCode(ReturnCodes.Error, messages); }

  } // End of class ReturnCode
}
