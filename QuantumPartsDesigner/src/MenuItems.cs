/*
 * Lists the shared DataTransfer.ComponentTypes collection in a grid, showing only the rows whose
 * IxviroSales flag matches the sales channel given to the constructor, and lets the user add, edit
 * and delete entries. Add and edit both open a MenuItem dialog, fill its editors, and copy the
 * values back only when it returns OK. Each change to the list is followed by
 * DataTransfer.PopulateDatabaseFromLists so the stored data follows the in-memory lists. A delete
 * is refused while any ComponentParts or BreakerParts entry uses the type's number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace QuantumPartsDesigner
{
    public partial class MenuItems : XtraForm
    {
        /// <summary>
        /// Set once in the constructor; it picks the grid filter and becomes the IxviroSales value
        /// of every type added through this form.
        /// </summary>
        private bool isIxviroSales;
        /// <summary>
        /// Shows only the component types of one sales channel; isIxviro chooses which.
        /// </summary>
        public MenuItems(bool isIxviro)
        {
            InitializeComponent();
            isIxviroSales = isIxviro;
            // The grid binds to the shared list itself, so the focused row is the list's own
            // object and edits below change it in place.
            gcComponentTypes.DataSource = DataTransfer.ComponentTypes;
            if (isIxviroSales)
            {
                // A fixed column filter hides every type belonging to the other sales channel.
                gvComponentTypes.Columns["IxviroSales"].FilterInfo = new ColumnFilterInfo("[IxviroSales] = true");
            }
            else
            {
                gvComponentTypes.Columns["IxviroSales"].FilterInfo = new ColumnFilterInfo("[IxviroSales] = false");
            }
            
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (var MI = new MenuItem())
            {
                MI.Text = "Add " + MI.Text;

                // Sorted descending so First is the largest DisplayOrder across both channels, not
                // only the filtered rows; for orders 1, 2 and 5 the dialog suggests 6, and on an
                // empty list it suggests 1.
                var MaxOrder = from a in DataTransfer.ComponentTypes orderby a.DisplayOrder descending select a;
                if (MaxOrder.Count() == 0)
                {
                    MI.txtDisplayOrder.EditValue = 1;
                }
                else
                {
                    MI.txtDisplayOrder.EditValue = MaxOrder.First().DisplayOrder + 1;
                }

                // The suggested Type number is one above the highest in the whole list, so it
                // matches no existing type unless the user changes it.
                var MaxType = from a in DataTransfer.ComponentTypes orderby a.Type descending select a;
                if (MaxType.Count() == 0)
                {
                    MI.txtType.EditValue = 1;
                }
                else
                {
                    MI.txtType.EditValue = MaxType.First().Type + 1;
                }
                

                // On OK the editor values are read as text and parsed; int.Parse throws if the
                // text is not a whole number.
                if (MI.ShowDialog() == DialogResult.OK)
                {
                    var newitem = new ComponentType
                    {
                        Description = MI.txtDescription.EditValue.ToString(),
                        HasBreakers = (bool)MI.chkHasBreakers.EditValue,
                        DisplayOrder = int.Parse(MI.txtDisplayOrder.EditValue.ToString()),
                        IxviroSales = isIxviroSales,
                        Type = int.Parse(MI.txtType.EditValue.ToString()),
                    };
                    DataTransfer.ComponentTypes.Add(newitem);

                    // Add places the new item at the end of the list, so focus goes to the row for
                    // the last list index.
                    gvComponentTypes.FocusedRowHandle = gvComponentTypes.GetRowHandle(DataTransfer.ComponentTypes.Count - 1);

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        /// <summary>
        /// Double-click edits the focused type; with no focused row nothing happens.
        /// </summary>
        private void gcComponentTypes_DoubleClick(object sender, EventArgs e)
        {
            var selectedComponent = (ComponentType)gvComponentTypes.GetFocusedRow();
            if (selectedComponent == null)
            {
                return;
            }
            using (var MI = new MenuItem())
            {
                MI.Text = "Edit " + MI.Text;
                MI.txtDisplayOrder.EditValue = selectedComponent.DisplayOrder;
                MI.txtType.EditValue = selectedComponent.Type;
                MI.txtDescription.EditValue = selectedComponent.Description;
                MI.chkHasBreakers.EditValue = selectedComponent.HasBreakers;

                if (MI.ShowDialog() == DialogResult.OK)
                {
                    // Only DisplayOrder, Description and HasBreakers are written back; Type and
                    // IxviroSales stay as they were, so parts that refer to this type by number
                    // keep matching it.
                    selectedComponent.DisplayOrder = int.Parse(MI.txtDisplayOrder.EditValue.ToString());
                    selectedComponent.Description = MI.txtDescription.EditValue.ToString();
                    selectedComponent.HasBreakers = (bool)MI.chkHasBreakers.EditValue;

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcComponentTypes_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Delete removes the focused type after a usage check and a Yes/No
            // confirmation.
            if (e.KeyCode == Keys.Delete)
            {
                if (gvComponentTypes.GetFocusedRow() != null)
                {
                    var selectedComponent = (ComponentType)gvComponentTypes.GetFocusedRow();
                    var partLink = from a in DataTransfer.ComponentParts where a.Type == selectedComponent.Type select a;
                    var brkLink = from a in DataTransfer.BreakerParts where a.Type == selectedComponent.Type select a;

                    // A type counts as in use when any component part or breaker part carries its
                    // Type number; such a type is never removed.
                    if (partLink.Count() + brkLink.Count() > 0)
                    {
                        XtraMessageBox.Show(String.Format("Unable to Delete {0}, Currently in use", selectedComponent.Description));
                    }
                    else
                    {
                        if (XtraMessageBox.Show(String.Format("Delete {0}, Are you Sure ?", selectedComponent.Description), "Delete", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            DataTransfer.ComponentTypes.Remove(selectedComponent);
                            DataTransfer.PopulateDatabaseFromLists();
                        }
                    }
                    // Marked handled whenever a row was focused, whether or not it was deleted.
                    e.Handled = true;
                }
            }
        }
    }
}
