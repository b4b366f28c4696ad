/*
 * Starts the application: sets up Windows Forms visual styles and text rendering, enables
 * DevExpress form skins, registers the bonus skins and selects the Office 2010 Blue skin before
 * MainForm is created, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace QuantumPartsDesigner
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SkinManager.EnableFormSkins();
            DevExpress.UserSkins.BonusSkins.Register();
            UserLookAndFeel.Default.SetSkinStyle("Office 2010 Blue");
            Application.Run(new MainForm());
        }
    }
}
