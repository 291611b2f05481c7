/*
 * Enables visual styles and runs frmLotas as the main form on an STA thread until that form
 * closes.
 */
namespace AppStartup
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Quatevia.Lotas.frmLotas());
        }

    }
}
