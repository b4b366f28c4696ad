/*
 * Drives the part-to-component-type link editors through their dialogs and private handlers, and
 * checks each change both in the DataTransfer lists and, after PopulateListsFromDatabase, in the
 * database. The first test adds a ComponentParts link and then finds that MenuItems refuses to
 * delete the type that link uses. The second test deletes a UserBreakerParts link once the
 * confirmation is answered Yes.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>The editors of the part to component type links.</summary>
    public class LinkEditorsTests
    {
        [Fact]
        public void AddedComponentPartReachesDatabaseAndBlocksDeletingItsType()
        {
            TestSupport.FreshDatabase();
            var type = new ComponentType { Type = 77, Description = "Linked type", DisplayOrder = 1, IxviroSales = true };
            DataTransfer.ComponentTypes.Add(type);
            using (var form = new ComponentParts())
            {
                form.Show();
                // The answer is set up before butAdd_Click because that handler holds the
                // PartTypeLinkItem dialog open, and the timer fills the dialog from inside that
                // dialog's message loop.
                TestSupport.WhenShown<PartTypeLinkItem>(d =>
                {
                    d.txtType.EditValue = "77";
                    d.txtPartcode.EditValue = "BP-L1";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                TestSupport.StopAnswering();
            }
            Assert.Contains(DataTransfer.ComponentParts, l => l.Type == 77 && l.Partcode == "BP-L1");

            // Read back from Quantum.mdb; the type was saved along with the link.
            DataTransfer.PopulateListsFromDatabase();
            Assert.Contains(DataTransfer.ComponentParts, l => l.Type == 77 && l.Partcode == "BP-L1");

            using (var menu = new MenuItems(true))
            {
                menu.Show();
                GridView view = TestSupport.Field<GridView>(menu, "gvComponentTypes");
                // The row handle comes from the type's index in the list, so the focus lands on
                // type 77's row wherever the grid sorts it.
                int index = DataTransfer.ComponentTypes.ToList().FindIndex(t => t.Type == 77);
                view.FocusedRowHandle = view.GetRowHandle(index);
                // OK closes the refusal box, and the returned list records its text for the
                // assertion below.
                var texts = TestSupport.AnswerMessageBoxes("OK");
                TestSupport.Invoke(menu, "gcComponentTypes_KeyUp", new KeyEventArgs(Keys.Delete));
                TestSupport.StopAnswering();
                Assert.Equal(new[] { "Unable to Delete Linked type, Currently in use" }, texts);
            }
            Assert.Contains(DataTransfer.ComponentTypes, t => t.Type == 77);
        }

        [Fact]
        public void DeleteKeyRemovesLinkAfterYes()
        {
            TestSupport.FreshDatabase();
            var link = new PartTypeLink { Type = 1001, Partcode = "UB-L1" };
            DataTransfer.UserBreakerParts.Add(link);
            // The link is written to the database first, so the reload after the delete shows the
            // row left the database and not only the list.
            DataTransfer.PopulateDatabaseFromLists();
            using (var form = new UserBreakerParts())
            {
                form.Show();
                GridView view = TestSupport.Field<GridView>(form, "gvParts");
                view.FocusedRowHandle = view.GetRowHandle(DataTransfer.UserBreakerParts.IndexOf(link));
                var texts = TestSupport.AnswerMessageBoxes("Yes");
                TestSupport.Invoke(form, "gcParts_KeyUp", new KeyEventArgs(Keys.Delete));
                TestSupport.StopAnswering();
                Assert.Equal(new[] { "Delete UB-L1, Are you Sure ?" }, texts);
            }
            Assert.Empty(DataTransfer.UserBreakerParts);
            DataTransfer.PopulateListsFromDatabase();
            Assert.Empty(DataTransfer.UserBreakerParts);
        }
    }
}
