using System;
using System.Windows.Forms;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
    public static class Program
    {
        /// <summary>
        /// Sets the application's registry entry before any control is built, loads the track catalogue
        /// and runs the main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Bahnplan.RegistryEntry = new RegistryEntry("Bahnplan");
            Bahnplan.LoadGleisgruppen(BplOptionen.GetBahnplanConfigPath(Bahnplan.RegistryEntry));
            Application.Run(new FormMain());
        }
    }
}
