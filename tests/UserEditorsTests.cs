/*
 * Tests the user menu's editors (UserPartItems, UserSubPartItems, UserBreakerItems and
 * UserMenuItems) and the admin BreakerItems, including drawing creation from a small drawing file
 * picked in Mono's open-file dialog. The constructor gives each test a fresh database, a temporary
 * folder and a Components folder beside the program. Dispose stops the timers, deletes the
 * temporary folder and every UT-* file in Components, and restores the database. Cad keys in the
 * drawing tests start with UT-, so that cleanup removes the component files they create.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>The user menu's editors and the admin breakers editor.</summary>
    public class UserEditorsTests : IDisposable
    {
        /// <summary>
        /// This text is written as the picked drawing file. The tests check only that the created
        /// component contains an Entities element, or that the expected files exist.
        /// </summary>
        const string Drawing = "LINE 0 1 Continuous 0 0 10 0\nLINE 0 1 Continuous 0 0 0 4\n";
        readonly string folder = Path.Combine(Path.GetTempPath(), "qpd-editors-" + Guid.NewGuid().ToString("N"));

        public UserEditorsTests()
        {
            TestSupport.FreshDatabase();
            Directory.CreateDirectory(folder);
            // A fresh build folder may lack Components; CreateDirectory leaves an existing folder
            // untouched.
            Directory.CreateDirectory(Path.Combine(TestSupport.Folder, "Components"));
        }

        public void Dispose()
        {
            TestSupport.StopAnswering();
            Directory.Delete(folder, true);
            foreach (string file in Directory.GetFiles(Path.Combine(TestSupport.Folder, "Components"), "UT-*"))
                File.Delete(file);
            TestSupport.FreshDatabase();
        }

        string DrawingFile()
        {
            string dwg = Path.Combine(folder, "drawing.dwg");
            File.WriteAllText(dwg, Drawing);
            return dwg;
        }

        [Fact]
        public void UserPartAddedThroughTheDialogIsSavedAndItsDrawingCreatedInComponents()
        {
            // The answerer runs from the start of the test, so the single box it records is the
            // drawing's result.
            var boxes = TestSupport.AnswerMessageBoxes("OK");
            using (var form = new UserPartItems())
            {
                form.Show();
                TestSupport.WhenShown<PartItem>(d =>
                {
                    d.txtPartcode.EditValue = "UP1";
                    d.txtDescription.EditValue = "User part";
                    d.txtProdcode.EditValue = "4";
                    d.txtCadkey.EditValue = "UT-PART";
                    d.txtPrice.EditValue = "2.75";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                // This is set up before butCreateDrawing_Click because that handler shows the
                // open-file dialog modally.
                TestSupport.AnswerFileDialog(DrawingFile());
                TestSupport.Invoke(form, "butCreateDrawing_Click");
            }

            DataTransfer.PopulateListsFromDatabase();
            Assert.Equal(2.75m, DataTransfer.UserParts.Single(p => p.Partcode == "UP1").Price);
            Assert.Equal(new[] { "Component Created!" }, boxes);
            // The component file is named after the part's cad key, UT-PART, with an .xml
            // extension.
            Assert.Contains("<Entities>", File.ReadAllText(Path.Combine(TestSupport.Folder, "Components", "UT-PART.xml")));
        }

        [Fact]
        public void UserSubPartIsAddedAndDeletedAfterYes()
        {
            // Yes answers the delete confirmation; no other box is expected in this test.
            var boxes = TestSupport.AnswerMessageBoxes("Yes");
            using (var form = new UserSubPartItems())
            {
                form.Show();
                TestSupport.WhenShown<SubPartItem>(d =>
                {
                    d.txtGroupcode.EditValue = "UP1";
                    d.txtPartcode.EditValue = "US1";
                    d.txtDescription.EditValue = "User sub part";
                    d.txtProdcode.EditValue = "4";
                    d.txtCadkey.EditValue = "K";
                    d.txtQuantity.EditValue = "3";
                    d.txtPrice.EditValue = "1";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                // The reload runs while the form is still open, so the add must already have
                // reached the database.
                DataTransfer.PopulateListsFromDatabase();
                Assert.Equal(3, DataTransfer.UserSubParts.Single().Qtyused);

                // A new form is opened for the delete so that it works on what a fresh form loads.
                form.Close();
            }
            using (var form = new UserSubPartItems())
            {
                form.Show();
                // No row is focused here; with a single sub part in the grid, that is the row the
                // Delete acts on.
                TestSupport.Invoke(form, "gcParts_KeyUp", new KeyEventArgs(Keys.Delete));
            }

            Assert.Equal(new[] { "Delete User sub part, Are you Sure ?" }, boxes);
            DataTransfer.PopulateListsFromDatabase();
            Assert.Empty(DataTransfer.UserSubParts);
        }

        [Fact]
        public void UserBreakerDrawingGivesLeftAndRightFilesInComponents()
        {
            // The breaker is added only to the list, with its text fields set to empty strings;
            // the drawing is made from the form's grid.
            DataTransfer.UserBreakers.Add(new Breaker { Partcode = "UB1", Cadkey = "UT-BRK", Descript = "User breaker", Prodcode = "", Rating = "", NoPoles = "", FrameSize = "" });
            var boxes = TestSupport.AnswerMessageBoxes("OK");
            using (var form = new UserBreakerItems())
            {
                form.Show();
                TestSupport.AnswerFileDialog(DrawingFile());
                TestSupport.Invoke(form, "butCreateDrawing_Click");
            }

            Assert.Equal(new[] { "Component Created!" }, boxes);
            // A breaker drawing gives two files, named with the cad key plus -L and -R.
            Assert.True(File.Exists(Path.Combine(TestSupport.Folder, "Components", "UT-BRK-L.xml")));
            Assert.True(File.Exists(Path.Combine(TestSupport.Folder, "Components", "UT-BRK-R.xml")));
        }

        [Fact]
        public void UserMenuSuggestsTypesFrom1000AndSavesTheNewType()
        {
            object suggested = null;
            using (var form = new UserMenuItems())
            {
                form.Show();
                TestSupport.WhenShown<MenuItem>(d =>
                {
                    suggested = d.txtType.EditValue;
                    d.txtDescription.EditValue = "Enclosures";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                // The focused row is the very object added to UserComponentTypes.
                Assert.Same(DataTransfer.UserComponentTypes.Single(), TestSupport.Field<GridView>(form, "gvComponentTypes").GetFocusedRow());
            }

            // With no user types yet, the suggestion is 1000; the saved type also gets
            // DisplayOrder 1 and HasBreakers false.
            Assert.Equal(1000, suggested);
            DataTransfer.PopulateListsFromDatabase();
            ComponentType saved = DataTransfer.UserComponentTypes.Single();
            Assert.Equal(new object[] { 1000, "Enclosures", 1, false }, new object[] { saved.Type, saved.Description, saved.DisplayOrder, saved.HasBreakers });
        }

        [Fact]
        public void BreakerAddedThroughTheDialogIsSavedAndALinkedOneIsNotDeleted()
        {
            // The refusal box has no Yes button, so the answerer falls back to its first button.
            var boxes = TestSupport.AnswerMessageBoxes("Yes");
            using (var form = new BreakerItems())
            {
                form.Show();
                TestSupport.WhenShown<BreakerItem>(d =>
                {
                    d.txtPartcode.EditValue = "BB1";
                    d.txtDescription.EditValue = "Breaker 63A";
                    d.txtProdcode.EditValue = "9";
                    d.txtCadkey.EditValue = "BK1";
                    d.txtPrice.EditValue = "30.5";
                    d.txtBreakCap.EditValue = "10";
                    d.txtFrameSize.EditValue = "F1";
                    d.txtNoPoles.EditValue = "3";
                    d.txtRating.EditValue = "63";
                    d.AcceptButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                // The link is added to the list only, after the add, so that the Delete that
                // follows is refused.
                DataTransfer.BreakerParts.Add(new PartTypeLink { Type = 1, Partcode = "BB1" });
                TestSupport.Invoke(form, "gcParts_KeyUp", new KeyEventArgs(Keys.Delete));
            }

            Assert.Equal(new[] { "Unable to Delete Breaker 63A, Currently in use" }, boxes);
            DataTransfer.PopulateListsFromDatabase();
            Breaker saved = DataTransfer.BelvelinBreakers.Single();
            // The break cap typed as "10" is saved as the number 10, while the rating stays the
            // text "63".
            Assert.Equal(new object[] { "BB1", 30.5m, 10, "63" }, new object[] { saved.Partcode, saved.Price, saved.BreakCap, saved.Rating });
        }

        [Fact]
        public void BreakerPriceOrBreakCapNotANumberKeepsTheDialogOpenAndTheBreakerUnchanged()
        {
            // BB2 is the row the later double-click edits; its values are checked at the end to be
            // unchanged.
            DataTransfer.BelvelinBreakers.Add(new Breaker { Partcode = "BB2", Descript = "Kept", Prodcode = "", Cadkey = "", Price = 1m, BreakCap = 6, FrameSize = "", NoPoles = "", Rating = "" });
            var boxes = TestSupport.AnswerMessageBoxes("OK");
            bool addOpen = false, editOpen = false;
            using (var form = new BreakerItems())
            {
                form.Show();
                // Add: price not a number, break capacity left blank.
                TestSupport.WhenShown<BreakerItem>(d =>
                {
                    // Only the price is filled, with text; the break capacity is left blank, and
                    // the same message appears.
                    d.txtPrice.EditValue = "abc";
                    d.AcceptButton.PerformClick();
                    addOpen = d.Visible;
                    d.CancelButton.PerformClick();
                });
                TestSupport.Invoke(form, "butAdd_Click");
                TestSupport.WhenShown<BreakerItem>(d =>
                {
                    d.txtPartcode.EditValue = "BB3";
                    // The part code is changed to BB3, but the Cancel after the refused OK must
                    // leave BB2 as it was.
                    d.txtBreakCap.EditValue = "ten";
                    d.AcceptButton.PerformClick();
                    editOpen = d.Visible;
                    d.CancelButton.PerformClick();
                });
                TestSupport.Invoke(form, "gcParts_DoubleClick");
            }

            // Each refused OK gives one message, so the add and the edit give two.
            Assert.Equal(new[] { "Price and Break Cap must be numbers.", "Price and Break Cap must be numbers." }, boxes);
            Assert.True(addOpen && editOpen);
            Breaker kept = DataTransfer.BelvelinBreakers.Single();
            Assert.Equal(new object[] { "BB2", 1m, 6 }, new object[] { kept.Partcode, kept.Price, kept.BreakCap });
        }
    }
}
