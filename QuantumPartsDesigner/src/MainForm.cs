using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuantumPartsDesigner.Properties;

namespace QuantumPartsDesigner
{
    public partial class MainForm : XtraForm
    {
        #region Variables

        // The menus swap each other through these two fields; only one of them is open at a time.
        public MainMenu MenuForm;
        public UserMainMenu UserMenuForm;

        #endregion
        #region Constructors

        public MainForm()
        {
            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The component files are only looked for once the site answered, so an offline start
            // says "Unable to check for updates." once and goes on with the local data.
            if (DataTransfer.DownloadQuantumUpdateFiles())
            {
                DataTransfer.DownloadComponentUpdateFiles();
            }
            DataTransfer.PopulateDataBase();
            DataTransfer.PopulateListsFromDatabase();

            if (Settings.Default.AdminMode)
            {
                MenuForm = new MainMenu
                {
                    MdiParent = this,
                    WindowState = FormWindowState.Maximized
                };
                MenuForm.Show();
            }
            else
            {
                UserMenuForm = new UserMainMenu
                {
                    MdiParent = this,
                    WindowState = FormWindowState.Maximized
                };
                UserMenuForm.Show();
            }
        }

        #endregion
    }
}
