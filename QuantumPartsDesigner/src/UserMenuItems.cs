/*
 * Shows the user component types from DataTransfer.UserComponentTypes in a grid sorted by
 * DisplayOrder and lets the user add, edit or delete them. Add and edit both use the MenuItem
 * dialog: they fill its editors, show it modally, and on OK copy the values back into a
 * ComponentType. A type can be deleted with the Delete key, but only when no user component part
 * or breaker part uses its Type value. Each successful change calls
 * DataTransfer.PopulateDatabaseFromLists after the shared list has been changed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QuantumPartsDesigner
{
    public partial class UserMenuItems : XtraForm
    {
        public UserMenuItems()
        {
            InitializeComponent();
            // The grid is bound to the shared list that the handlers below change, so rows added
            // or removed there are the rows the grid shows.
            gcComponentTypes.DataSource = DataTransfer.UserComponentTypes;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (MenuItem menuItem = new MenuItem())
            {
                menuItem.Text = "Add " + menuItem.Text;
                // The suggested display order is one more than the highest existing value. For
                // orders 1, 2 and 5 it suggests 6; an empty list gives 1.
                var compOrder = DataTransfer.UserComponentTypes.OrderByDescending(a => a.DisplayOrder);
                if (compOrder.Count() == 0)
                {
                    menuItem.txtDisplayOrder.EditValue = 1;
                }
                else
                {
                    menuItem.txtDisplayOrder.EditValue = compOrder.First().DisplayOrder + 1;
                }
                // The suggested Type works the same way: for types 1000 and 1001 it suggests 1002,
                // and an empty list starts at 1000.
                compOrder = DataTransfer.UserComponentTypes.OrderByDescending(a => a.Type);
                if (compOrder.Count() == 0)
                {
                    menuItem.txtType.EditValue = 1000;
                }
                else
                {
                    menuItem.txtType.EditValue = compOrder.First().Type + 1;
                }

                // On OK the editor values are read back; int.Parse throws if the dialog returns
                // text that is not an integer.
                if (menuItem.ShowDialog() == DialogResult.OK)
                {
                    ComponentType newComponent = new ComponentType()
                    {
                        Description = menuItem.txtDescription.EditValue.ToString(),
                        HasBreakers = (bool)menuItem.chkHasBreakers.EditValue,
                        DisplayOrder = int.Parse(menuItem.txtDisplayOrder.EditValue.ToString()),
                        IxviroSales = false,
                        Type = int.Parse(menuItem.txtType.EditValue.ToString())
                    };

                    DataTransfer.UserComponentTypes.Add(newComponent);
                    // The new item was appended, so its list index is Count - 1; GetRowHandle
                    // turns that index into the row handle, which is needed because the sorted
                    // grid may show it elsewhere.
                    gvComponentTypes.FocusedRowHandle = gvComponentTypes.GetRowHandle(DataTransfer.UserComponentTypes.Count - 1);
                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcComponentTypes_DoubleClick(object sender, EventArgs e)
        {
            // GetFocusedRow returns null when no row is focused, and then there is nothing to
            // edit.
            ComponentType selectedComponent = (ComponentType)gvComponentTypes.GetFocusedRow();
            if (selectedComponent == null)
            {
                return;
            }
            using (MenuItem menuItem = new MenuItem())
            {
                menuItem.Text = "Edit " + menuItem.Text;
                menuItem.txtDisplayOrder.EditValue = selectedComponent.DisplayOrder;
                // Type is shown but not copied back on OK; only display order, description and
                // HasBreakers are saved.
                menuItem.txtType.EditValue = selectedComponent.Type;
                menuItem.txtDescription.EditValue = selectedComponent.Description;
                menuItem.chkHasBreakers.EditValue = selectedComponent.HasBreakers;
                if (menuItem.ShowDialog() == DialogResult.OK)
                {
                       selectedComponent.DisplayOrder = int.Parse(menuItem.txtDisplayOrder.EditValue.ToString());
                       selectedComponent.Description = menuItem.txtDescription.EditValue.ToString();
                       selectedComponent.HasBreakers = (bool)menuItem.chkHasBreakers.EditValue;

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcComponentTypes_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (gvComponentTypes.GetFocusedRow() != null)
                {
                    ComponentType thisType = (ComponentType)gvComponentTypes.GetFocusedRow();
                    // A type in use by any user component part or breaker part with the same Type
                    // value is kept.
                    var partsUsed = from a in DataTransfer.UserComponentParts where a.Type == thisType.Type select a;
                    var breakersUsed = from a in DataTransfer.UserBreakerParts where a.Type == thisType.Type select a;
                    if (partsUsed.Count() + breakersUsed.Count() > 0)
                    {
                        XtraMessageBox.Show(string.Format("Unable to Delete {0}, Currently in use", thisType.Description));
                    }
                    else
                    {
                        if(XtraMessageBox.Show(string.Format("Delete {0}, Are you Sure ?", thisType.Description), "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            DataTransfer.UserComponentTypes.Remove(thisType);
                            DataTransfer.PopulateDatabaseFromLists();
                        }
                    }
                    // The key is marked handled whenever a row was focused, whether the delete
                    // went ahead, was refused or was cancelled.
                    e.Handled = true;
                }
            }
        }
    }
}
