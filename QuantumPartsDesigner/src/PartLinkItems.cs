/*
 * Shows one caller-supplied list of PartTypeLink items in a grid under the given title. Add opens
 * a PartTypeLinkItem dialog and appends a link built from its Type and Partcode boxes; the Delete
 * key removes the focused link after a Yes. Each kept change is followed by
 * DataTransfer.PopulateDatabaseFromLists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QuantumPartsDesigner
{
    /// <summary>
    /// Editor of one list of part to component type links; ComponentParts, BreakerParts,
    /// UserComponentParts and UserBreakerParts each pass their list and title.
    /// </summary>
    public partial class PartLinkItems : XtraForm
    {
        /// <summary>
        /// The caller's own list, not a copy, so adds and removals here change it.
        /// </summary>
        private BindingList<PartTypeLink> links;

        internal PartLinkItems(BindingList<PartTypeLink> list, string text)
        {
            InitializeComponent();
            links = list;
            Text = text;
            gcParts.DataSource = links;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (var PL = new PartTypeLinkItem())
            {
                PL.Text = "Add " + PL.Text;
                if (PL.ShowDialog() == DialogResult.OK)
                {
                    var newitem = new PartTypeLink
                    {
                        Type = int.Parse(PL.txtType.EditValue.ToString()),
                        Partcode = PL.txtPartcode.EditValue.ToString(),
                    };
                    links.Add(newitem);

                    gvParts.FocusedRowHandle = gvParts.GetRowHandle(links.Count - 1);

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcParts_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && gvParts.GetFocusedRow() != null)
            {
                var selectedLink = (PartTypeLink)gvParts.GetFocusedRow();
                if (XtraMessageBox.Show(String.Format("Delete {0}, Are you Sure ?", selectedLink.Partcode), "Delete", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    links.Remove(selectedLink);
                    DataTransfer.PopulateDatabaseFromLists();
                }
                // Set whether or not the user confirmed the delete.
                e.Handled = true;
            }
        }
    }
}
