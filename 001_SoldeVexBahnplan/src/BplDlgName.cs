using System.Windows.Forms;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Asks for the name of a new measurement; the caller reads BplName after OK.
  /// </summary>
  public partial class BplDlgName : Form
  {
    public BplDlgName()
    {
      InitializeComponent();
    }

    public string BplName
    {
      get { return textBoxName.Text; }
    }
  }
}
