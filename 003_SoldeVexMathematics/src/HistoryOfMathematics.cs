namespace SoldeVex.Mathematics
{
	/// <summary>
	/// Die Geschichte der Highlights der Mathematik
	/// </summary>
	public class HistoryOfMathematics
	{
		/// <summary>
		/// Release notes kept as text, newest entry first.
		/// </summary>
		public static readonly string HISTORY =
"HISTORIE\r\n" +
"1.1.3.0 - Converts.ToDouble(string) berichtigt.\r\n" +
"1.1.2.0 - Coordinates auf die dritte Dimension ausgedehnt.\r\n" +
"1.0.0.0 - Beginn von CaltaZo ist auch der Anfang von Mathematics.";
	}
}
