/*
 * Serves as the administrator's main menu inside an MDI window. Most buttons open a new maximized
 * child window of one kind under this form's own MDI parent and keep it in a field. The update
 * button takes FTP settings from a dialog and stores them in Settings.Default. It then rebuilds
 * and exports the data, uploads six XML files and then a two-line timestamp file. Double-clicking
 * the form while holding Ctrl, Alt and Shift turns admin mode off, opens the user menu under the
 * same MainForm and closes that MainForm's menu form.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO;
using QuantumPartsDesigner.Properties;

namespace QuantumPartsDesigner
{
    public partial class MainMenu : XtraForm
    {
        #region Forms

        /// <summary>
        /// Each field holds only the latest window of its kind. Every click creates a new instance
        /// and overwrites the field, and earlier instances stay open.
        /// </summary>
        private MenuItems menuItems;
        private PartItems partItems;
        private SubPartItems subPartItems;
        private BreakerItems breakerItems;
        private ComponentParts componentParts;
        private BreakerParts breakerParts;
        private UserBreakerItems userBreakerItems;
        private UserMenuItems userMenuItems;
        private UserPartItems userPartItems;
        private UserSubPartItems userSubPartItems;
        private UserComponentParts userComponentParts;
        private UserBreakerParts userBreakerParts;

        #endregion

        #region Constructors

        public MainMenu()
        {
            // Builds the buttons and wires every Click handler and the form's DoubleClick handler,
            // so it must run before the form is shown.
            InitializeComponent();
        }

        #endregion

        #region Events

        private void butIxviroSales_Click(object sender, EventArgs e)
        {
            // Differs from butComponents_Click only in the flag passed to MenuItems: true here and
            // false there.
            this.menuItems = new MenuItems(true);
            // Takes this menu's MDI parent, so the new window opens as a sibling in the same
            // container rather than as a child of this form.
            this.menuItems.MdiParent = this.MdiParent;
            this.menuItems.WindowState = FormWindowState.Maximized;
            this.menuItems.Show();
        }

        private void butComponents_Click(object sender, EventArgs e)
        {
            this.menuItems = new MenuItems(false);
            this.menuItems.MdiParent = this.MdiParent;
            this.menuItems.WindowState = FormWindowState.Maximized;
            this.menuItems.Show();
        }

        private void butUpdateWEB_Click(object sender, EventArgs e)
        {
            // The dialog's boxes are pre-filled with the stored FTP settings, so the last values
            // used appear again; the using block disposes the dialog after its values are read.
            using (FTPUpload fuploadDialog = new FTPUpload())
            {
                fuploadDialog.txtServer.EditValue = Settings.Default.FTPAddress;
                fuploadDialog.txtFolder.EditValue = Settings.Default.FTPFolder;
                fuploadDialog.txtUser.EditValue = Settings.Default.FTPUser;
                fuploadDialog.txtPass.EditValue = Settings.Default.FTPPass;

                // Any result other than OK leaves the settings untouched and uploads nothing.
                if (fuploadDialog.ShowDialog() == DialogResult.OK)
                {
                    Settings.Default.FTPAddress = fuploadDialog.txtServer.EditValue.ToString();
                    Settings.Default.FTPFolder = fuploadDialog.txtFolder.EditValue.ToString();
                    Settings.Default.FTPUser = fuploadDialog.txtUser.EditValue.ToString();
                    Settings.Default.FTPPass = fuploadDialog.txtPass.EditValue.ToString();

                    // Both calls come before any upload. The uploads below read their files from
                    // the folder that GetFolder returns.
                    DataTransfer.PopulateDatabaseFromLists();
                    DataTransfer.WriteDataSetXML();

                    string folder = DataTransfer.GetFolder();

                    // The wait cursor covers all seven upload calls and is set back to the default
                    // just before the confirmation message.
                    this.Cursor = Cursors.WaitCursor;
                    // Every upload sends a local file from the folder under the same remote name.
                    // The timestamp upload below is the only one that passes false as the last
                    // argument.
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "ExportData_BelvelinParts.xml"), @"ExportData_BelvelinParts.xml", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, true);
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "ExportData_BreakerParts.xml"), @"ExportData_BreakerParts.xml", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, true);
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "ExportData_ComponentParts.xml"), @"ExportData_ComponentParts.xml", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, true);
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "ExportData_ComponentTypes.xml"), @"ExportData_ComponentTypes.xml", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, true);
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "ExportData_BelvelinBreakers.xml"), @"ExportData_BelvelinBreakers.xml", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, true);
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "ExportData_BelvelinSubParts.xml"), @"ExportData_BelvelinSubParts.xml", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, true);

                    // Any earlier timestamp file is removed first, so the file holds only the two
                    // lines written below.
                    if (File.Exists(Path.Combine(DataTransfer.GetFolder(), "lu_user_comp.txt")))
                    {
                        File.Delete(Path.Combine(DataTransfer.GetFolder(), "lu_user_comp.txt"));
                    }

                    using (StreamWriter sw = new StreamWriter(Path.Combine(DataTransfer.GetFolder(), "lu_user_comp.txt")))
                    {
                        // The file holds two lines, date then time on a 24-hour clock, for example
                        // "05/03/2024" and "14:15:30", with the '/' and ':' that the reader splits on.
                        sw.WriteLine(DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
                        sw.WriteLine(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                        sw.Flush();
                        sw.Close();
                    }

                    // The local file lu_user_comp.txt is sent under the remote name lu_comp.txt.
                    // It goes last, after all six XML uploads.
                    DataTransfer.UploadFTPFile(Path.Combine(folder, "lu_user_comp.txt"), "lu_comp.txt", Settings.Default.FTPAddress, Settings.Default.FTPFolder, Settings.Default.FTPUser, Settings.Default.FTPPass, false);

                    this.Cursor = Cursors.Default;
                    // Appears only after every upload call has returned.
                    XtraMessageBox.Show("Data Updated!");
                }
            }
        }

        /// <summary>
        /// This handler and the remaining window buttons all follow the same four steps: create,
        /// attach to this menu's MDI parent, maximize, show.
        /// </summary>
        private void butParts_Click(object sender, EventArgs e)
        {
            this.partItems = new PartItems();
            this.partItems.MdiParent = this.MdiParent;
            this.partItems.WindowState = FormWindowState.Maximized;
            this.partItems.Show();
        }

        private void butSubParts_Click(object sender, EventArgs e)
        {
            this.subPartItems = new SubPartItems();
            this.subPartItems.MdiParent = this.MdiParent;
            this.subPartItems.WindowState = FormWindowState.Maximized;
            this.subPartItems.Show();
        }

        private void butBreakers_Click(object sender, EventArgs e)
        {
            this.breakerItems = new BreakerItems();
            this.breakerItems.MdiParent = this.MdiParent;
            this.breakerItems.WindowState = FormWindowState.Maximized;
            this.breakerItems.Show();
        }

        private void butCompParts_Click(object sender, EventArgs e)
        {
            this.componentParts = new ComponentParts();
            this.componentParts.MdiParent = this.MdiParent;
            this.componentParts.WindowState = FormWindowState.Maximized;
            this.componentParts.Show();
        }

        private void butBreakerParts_Click(object sender, EventArgs e)
        {
            this.breakerParts = new BreakerParts();
            this.breakerParts.MdiParent = this.MdiParent;
            this.breakerParts.WindowState = FormWindowState.Maximized;
            this.breakerParts.Show();
        }

        /// <summary>
        /// Opens a fresh UserBreakerItems window on every click, so repeated clicks stack several
        /// maximized instances.
        /// </summary>
        private void butUserBreakers_Click(object sender, EventArgs e)
        {
            this.userBreakerItems = new UserBreakerItems();
            this.userBreakerItems.MdiParent = this.MdiParent;
            this.userBreakerItems.WindowState = FormWindowState.Maximized;
            this.userBreakerItems.Show();
        }

        private void butUserMenu_Click(object sender, EventArgs e)
        {
            this.userMenuItems = new UserMenuItems();
            this.userMenuItems.MdiParent = this.MdiParent;
            this.userMenuItems.WindowState = FormWindowState.Maximized;
            this.userMenuItems.Show();
        }

        private void butUserParts_Click(object sender, EventArgs e)
        {
            this.userPartItems = new UserPartItems();
            this.userPartItems.MdiParent = this.MdiParent;
            this.userPartItems.WindowState = FormWindowState.Maximized;
            this.userPartItems.Show();
        }

        private void butUserSubParts_Click(object sender, EventArgs e)
        {
            this.userSubPartItems = new UserSubPartItems();
            this.userSubPartItems.MdiParent = this.MdiParent;
            this.userSubPartItems.WindowState = FormWindowState.Maximized;
            this.userSubPartItems.Show();
        }

        private void butUserComponentParts_Click(object sender, EventArgs e)
        {
            this.userComponentParts = new UserComponentParts();
            this.userComponentParts.MdiParent = this.MdiParent;
            this.userComponentParts.WindowState = FormWindowState.Maximized;
            this.userComponentParts.Show();
        }

        /// <summary>
        /// Same pattern as the other handlers; userBreakerParts points only at the most recent
        /// window.
        /// </summary>
        private void butUserBreakerParts_Click(object sender, EventArgs e)
        {
            this.userBreakerParts = new UserBreakerParts();
            this.userBreakerParts.MdiParent = this.MdiParent;
            this.userBreakerParts.WindowState = FormWindowState.Maximized;
            this.userBreakerParts.Show();
        }

        private void MainMenu_DoubleClick(object sender, EventArgs e)
        {
            // Ctrl, Alt and Shift must all be held at the double-click. A double-click with fewer
            // of these keys does nothing.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control &&
                (Control.ModifierKeys & Keys.Alt) == Keys.Alt &&
                (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // Switches the in-memory setting to user mode before the user menu is built.
                Settings.Default.AdminMode = false;

                // The cast requires the MDI parent to be a MainForm; any other parent type throws
                // InvalidCastException here.
                MainForm mainForm = (MainForm)MdiParent;

                // The user menu is created and shown before the admin menu is closed, so the
                // container always has a menu window open.
                mainForm.UserMenuForm = new UserMainMenu();
                mainForm.UserMenuForm.MdiParent = mainForm;
                mainForm.UserMenuForm.WindowState = FormWindowState.Maximized;
                mainForm.UserMenuForm.Show();

                // Runs last, through the MainForm reference held in a local variable, and then
                // clears MenuForm so that MainForm no longer points at a disposed form.
                mainForm.MenuForm.Close();
                mainForm.MenuForm.Dispose();
                mainForm.MenuForm = null;
            }
        }

        #endregion
    }
}
