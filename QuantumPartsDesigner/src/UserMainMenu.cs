/*
 * Works as a launcher menu: each button handler builds a new window of its kind, gives it this
 * form's MDI parent, maximizes it and shows it. A hidden double-click with Ctrl, Alt and Shift
 * held opens a password dialog. If that dialog returns OK, the handler turns on the AdminMode
 * setting and replaces the parent's user menu with a MainMenu window.
 */
using System;
using System.Windows.Forms;

namespace QuantumPartsDesigner
{
    public partial class UserMainMenu : DevExpress.XtraEditors.XtraForm
    {
        #region Variables

        /// <summary>
        /// Each field holds only the window opened by the latest click on its button; another click
        /// replaces the reference without closing the earlier window.
        /// </summary>
        private UserBreakerItems userBreakerItems;
        private UserMenuItems userMenuItems;
        private UserPartItems userPartItems;
        private UserSubPartItems userSubPartItems;
        private UserComponentParts userComponentParts;
        private UserBreakerParts userBreakerParts;

        #endregion
        #region Constructors

        public UserMainMenu()
        {
            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        private void butUserBreakers_Click(object sender, EventArgs e)
        {            
            // Sharing this form's MdiParent puts the new window in the same MDI container; if this
            // form has no MDI parent, the value is null and the window opens as a top-level form.
            userBreakerItems = new UserBreakerItems
            {
                MdiParent = MdiParent,
                WindowState = FormWindowState.Maximized
            };
            userBreakerItems.Show();
        }

        private void butUserMenu_Click(object sender, EventArgs e)
        {
            userMenuItems = new UserMenuItems
            {
                MdiParent = MdiParent,
                WindowState = FormWindowState.Maximized
            };
            userMenuItems.Show();
        }

        private void butUserParts_Click(object sender, EventArgs e)
        {
            userPartItems = new UserPartItems
            {
                MdiParent = MdiParent,
                WindowState = FormWindowState.Maximized
            };
            userPartItems.Show();
        }

        private void butUserSubParts_Click(object sender, EventArgs e)
        {
            userSubPartItems = new UserSubPartItems
            {
                MdiParent = MdiParent,
                WindowState = FormWindowState.Maximized
            };
            userSubPartItems.Show();
        }

        private void butUserComponentParts_Click(object sender, EventArgs e)
        {
            userComponentParts = new UserComponentParts
            {
                MdiParent = MdiParent,
                WindowState = FormWindowState.Maximized
            };
            userComponentParts.Show();
        }

        private void butUserBreakerParts_Click(object sender, EventArgs e)
        {
            userBreakerParts = new UserBreakerParts
            {
                MdiParent = MdiParent,
                WindowState = FormWindowState.Maximized
            };
            userBreakerParts.Show();
        }

        private void UserMainMenu_DoubleClick(object sender, EventArgs e)
        {
            // All three modifiers must be held during the double-click; any other combination does
            // nothing.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control && (Control.ModifierKeys & Keys.Alt) == Keys.Alt && (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // The using block disposes the dialog whether or not the password is accepted.
                using (var pw = new Password())
                {
                    if (pw.ShowDialog() == DialogResult.OK)
                    {
                        Properties.Settings.Default.AdminMode = true;

                        // The cast throws if this form's MDI parent is not a MainForm, so the
                        // admin switch works only when hosted by one.
                        MainForm parent = (MainForm)MdiParent;

                        parent.MenuForm = new MainMenu
                        {
                            MdiParent = parent,
                            WindowState = FormWindowState.Maximized
                        };
                        // The admin menu is shown before the user menu is closed, and clearing the
                        // reference afterwards keeps the parent from holding a disposed form.
                        parent.MenuForm.Show();
                        parent.UserMenuForm.Close();
                        parent.UserMenuForm.Dispose();
                        parent.UserMenuForm = null;
                    }
                }
            }
        }

        #endregion
    }
}
