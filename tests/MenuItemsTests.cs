/*
 * Exercises MenuItems, the grid of component types for one sales channel; the constructor flag
 * true shows the types with IxviroSales set. Types are added straight to
 * DataTransfer.ComponentTypes. The tests then check filtering and order, the numbers suggested for
 * a new type, editing in place, and deletion that is either refused or confirmed, reloading from
 * the database wherever the change must persist. Double-clicks and key-ups are raised on the inner
 * grid control, where the user's input would arrive.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>MenuItems, the component types of one sales channel.</summary>
    public class MenuItemsTests
    {
        static ComponentType AddType(int type, int displayOrder, bool ixviro)
        {
            // The description "Type n" reappears in the message texts checked later, for example
            // "Delete Type 3, Are you Sure ?".
            var t = new ComponentType { Type = type, Description = "Type " + type, DisplayOrder = displayOrder, IxviroSales = ixviro };
            DataTransfer.ComponentTypes.Add(t);
            return t;
        }

        /// <summary>The user's double-click and keys land on the grid inside the GridControl.</summary>
        static void RaiseOnGrid(MenuItems form, string on, EventArgs e)
        {
            Control grid = TestSupport.Field<GridControl>(form, "gcComponentTypes").Controls[0];
            // Reflection calls Control's protected OnDoubleClick or OnKeyUp on the inner grid,
            // which raises the event as real input would.
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
        }

        [Fact]
        public void EachChannelShowsOnlyItsTypesInDisplayOrder()
        {
            TestSupport.FreshDatabase();
            AddType(1, 3, true);
            AddType(2, 1, false);
            AddType(3, 2, true);
            using (var ixviro = new MenuItems(true))
            using (var others = new MenuItems(false))
            {
                GridView iv = TestSupport.Field<GridView>(ixviro, "gvComponentTypes");
                GridView ov = TestSupport.Field<GridView>(others, "gvComponentTypes");
                // GetRowHandle maps a list index to a grid row. For the Ixviro form, type 1 (order
                // 3) at index 0 gets row 1, type 3 (order 2) at index 2 gets row 0, and type 2 of
                // the other channel gets InvalidRowHandle.
                Assert.Equal(new[] { 1, GridControl.InvalidRowHandle, 0 }, Enumerable.Range(0, 3).Select(iv.GetRowHandle));
                Assert.Equal(new[] { GridControl.InvalidRowHandle, 0, GridControl.InvalidRowHandle }, Enumerable.Range(0, 3).Select(ov.GetRowHandle));
            }
        }

        [Fact]
        public void AddSuggestsNextNumbersAndFocusesAndSavesTheNewType()
        {
            TestSupport.FreshDatabase();
            // The highest Type across both channels is 5 and the highest DisplayOrder is 7. The
            // Ixviro form therefore suggests 6 and 8, even though its own only type is 2 with
            // order 1.
            AddType(5, 7, false);
            AddType(2, 1, true);
            object[] suggested = null;
            using (var form = new MenuItems(true))
            {
                form.Show();
                TestSupport.WhenShown<MenuItem>(d =>
                {
                    // The values are captured before anything is typed, so they are the form's
                    // suggestions.
                    suggested = new[] { d.txtType.EditValue, d.txtDisplayOrder.EditValue };
                    d.txtDescription.Text = "Fuse boards";
                    d.chkHasBreakers.Checked = true;
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                TestSupport.StopAnswering();
                // After the add, the new type is the focused row.
                var focused = (ComponentType)TestSupport.Field<GridView>(form, "gvComponentTypes").GetFocusedRow();
                Assert.Equal("Fuse boards", focused.Description);
            }
            // Both numbers follow the highest of either channel.
            Assert.Equal(new object[] { 6, 8 }, suggested);

            DataTransfer.PopulateListsFromDatabase();
            ComponentType saved = DataTransfer.ComponentTypes.Single(t => t.Type == 6);
            Assert.Equal("Fuse boards", saved.Description);
            Assert.Equal(8, saved.DisplayOrder);
            // IxviroSales comes from the form's channel, because the dialog sets no channel.
            Assert.True(saved.IxviroSales);
            Assert.True(saved.HasBreakers);
        }

        [Fact]
        public void DoubleClickEditsTheFocusedTypeInPlaceButKeepsItsNumber()
        {
            TestSupport.FreshDatabase();
            AddType(1, 1, true);
            ComponentType type = AddType(2, 2, true);
            using (var form = new MenuItems(true))
            {
                form.Show();
                GridView view = TestSupport.Field<GridView>(form, "gvComponentTypes");
                // Types 1 and 2 have orders 1 and 2, so grid row 1 is type 2.
                view.FocusedRowHandle = view.GetRowHandle(1);
                TestSupport.WhenShown<MenuItem>(d =>
                {
                    d.txtDescription.Text = "Renamed";
                    // Typing 99 checks that editing keeps the type's number, which stays 2.
                    d.txtType.Text = "99";
                    d.AcceptButton.PerformClick();
                });
                RaiseOnGrid(form, "OnDoubleClick", EventArgs.Empty);
                TestSupport.StopAnswering();
                // The inner grid control is read as a DataGridView to check the text shown in row
                // 1.
                var grid = (DataGridView)TestSupport.Field<GridControl>(form, "gcComponentTypes").Controls[0];
                Assert.Equal("Renamed", grid.Rows[1].Cells["Description"].Value);
            }
            // The same object in the list was edited, not replaced.
            Assert.Equal(2, type.Type);

            DataTransfer.PopulateListsFromDatabase();
            Assert.Equal("Renamed", DataTransfer.ComponentTypes.Single(t => t.Type == 2).Description);
        }

        [Fact]
        public void DeleteKeyIsRefusedWhileALinkUsesTheTypeAndDeletesAfterYes()
        {
            TestSupport.FreshDatabase();
            ComponentType type = AddType(3, 1, false);
            var link = new PartTypeLink { Type = 3, Partcode = "P1" };
            DataTransfer.ComponentParts.Add(link);
            using (var form = new MenuItems(false))
            {
                form.Show();
                var refused = TestSupport.AnswerMessageBoxes("OK");
                // The link in ComponentParts uses type 3, so the delete is refused and the type
                // stays in the list.
                RaiseOnGrid(form, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                TestSupport.StopAnswering();
                Assert.Equal(new[] { "Unable to Delete Type 3, Currently in use" }, refused);
                Assert.Contains(type, DataTransfer.ComponentTypes);

                // The link was only ever in the list, so removing it there is enough to free the
                // type.
                DataTransfer.ComponentParts.Remove(link);
                var asked = TestSupport.AnswerMessageBoxes("Yes");
                RaiseOnGrid(form, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                TestSupport.StopAnswering();
                Assert.Equal(new[] { "Delete Type 3, Are you Sure ?" }, asked);
                // Once the only row is deleted, the view has no focused row.
                Assert.Null(TestSupport.Field<GridView>(form, "gvComponentTypes").GetFocusedRow());
            }
            DataTransfer.PopulateListsFromDatabase();
            Assert.DoesNotContain(DataTransfer.ComponentTypes, t => t.Type == 3);
        }
    }
}
