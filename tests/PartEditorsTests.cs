/*
 * Drives the admin editors PartItems and SubPartItems. Timer actions fill the PartItem and
 * SubPartItem dialogs while butAdd_Click or gcParts_DoubleClick holds them open. Delete key-ups go
 * through gcParts_KeyUp, with the confirmation or refusal box answered. Each test checks the
 * in-memory DataTransfer list and then the database after PopulateListsFromDatabase, so a change
 * that reached only the list fails.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>The admin editors of the Belvelin parts and sub parts.</summary>
    public class PartEditorsTests
    {
        [Fact]
        public void PartItemsAddThroughDialogReachesListAndDatabase()
        {
            TestSupport.FreshDatabase();
            using (var form = new PartItems())
            {
                form.Show();
                TestSupport.WhenShown<PartItem>(d =>
                {
                    d.txtPartcode.EditValue = "BP-T1";
                    d.txtDescription.EditValue = "Test part";
                    d.txtProdcode.EditValue = "PR1";
                    d.txtCadkey.EditValue = "CK1";
                    // The price is typed as text; the reload expects it back as the decimal 12.50.
                    d.txtPrice.EditValue = "12.50";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                TestSupport.StopAnswering();
            }
            Assert.Contains(DataTransfer.BelvelinParts, p => p.Partcode == "BP-T1");

            DataTransfer.PopulateListsFromDatabase();
            Part saved = DataTransfer.BelvelinParts.Single(p => p.Partcode == "BP-T1");
            Assert.Equal("Test part", saved.Descript);
            Assert.Equal("CK1", saved.Cadkey);
            Assert.Equal(12.50m, saved.Price);
        }

        [Fact]
        public void PartItemsDeleteOfPartInUseIsRefused()
        {
            TestSupport.FreshDatabase();
            var part = new Part { Partcode = "BP-T2", Descript = "Linked part", Prodcode = "", Cadkey = "", Price = 1 };
            DataTransfer.BelvelinParts.Add(part);
            // No type 1 is added; the link's part code alone is enough to put the part in use.
            DataTransfer.ComponentParts.Add(new PartTypeLink { Type = 1, Partcode = "BP-T2" });
            using (var form = new PartItems())
            {
                form.Show();
                GridView view = TestSupport.Field<GridView>(form, "gvParts");
                // The row handle comes from the part's list index, so the Delete acts on BP-T2's
                // row.
                view.FocusedRowHandle = view.GetRowHandle(DataTransfer.BelvelinParts.IndexOf(part));
                var texts = TestSupport.AnswerMessageBoxes("OK");
                TestSupport.Invoke(form, "gcParts_KeyUp", new KeyEventArgs(Keys.Delete));
                TestSupport.StopAnswering();
                // The refusal names the part by its description, not its code.
                Assert.Equal(new[] { "Unable to Delete Linked part, Currently in use" }, texts);
            }
            Assert.Contains(part, DataTransfer.BelvelinParts);
        }

        [Fact]
        public void SubPartItemsAddEditDeleteReachListAndDatabase()
        {
            TestSupport.FreshDatabase();
            using (var form = new SubPartItems())
            {
                form.Show();
                TestSupport.WhenShown<SubPartItem>(d =>
                {
                    d.txtGroupcode.EditValue = "BP-G1";
                    d.txtPartcode.EditValue = "BS-T1";
                    d.txtDescription.EditValue = "Test sub part";
                    d.txtProdcode.EditValue = "PR2";
                    d.txtCadkey.EditValue = "CK2";
                    // A quantity of 2 is set here; the double-click below changes it to 5.
                    d.txtQuantity.EditValue = "2";
                    d.txtPrice.EditValue = "3.25";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                // The add focused the new row, so a double-click edits it.
                TestSupport.WhenShown<SubPartItem>(d =>
                {
                    d.txtQuantity.EditValue = "5";
                    d.AcceptButton.PerformClick();
                });
                // The handler edits the focused row, which is the sub part just added.
                TestSupport.Invoke(form, "gcParts_DoubleClick");
                TestSupport.StopAnswering();
            }
            // The list already holds 5 before any reload, so the edit changed the object in place.
            Assert.Equal(5, DataTransfer.BelvelinSubParts.Single(p => p.Partcode == "BS-T1").Qtyused);

            DataTransfer.PopulateListsFromDatabase();
            SubPart saved = DataTransfer.BelvelinSubParts.Single(p => p.Partcode == "BS-T1");
            Assert.Equal("BP-G1", saved.Groupcode);
            Assert.Equal(5, saved.Qtyused);
            Assert.Equal(3.25m, saved.Price);

            // A new form shows the reloaded list, and saved is an object from that list, so
            // IndexOf finds its row.
            using (var form = new SubPartItems())
            {
                form.Show();
                GridView view = TestSupport.Field<GridView>(form, "gvParts");
                view.FocusedRowHandle = view.GetRowHandle(DataTransfer.BelvelinSubParts.IndexOf(saved));
                var texts = TestSupport.AnswerMessageBoxes("Yes");
                TestSupport.Invoke(form, "gcParts_KeyUp", new KeyEventArgs(Keys.Delete));
                TestSupport.StopAnswering();
                // The confirmation also names the sub part by its description.
                Assert.Equal(new[] { "Delete Test sub part, Are you Sure ?" }, texts);
            }
            Assert.DoesNotContain(saved, DataTransfer.BelvelinSubParts);
            DataTransfer.PopulateListsFromDatabase();
            Assert.DoesNotContain(DataTransfer.BelvelinSubParts, p => p.Partcode == "BS-T1");
        }
    }
}
