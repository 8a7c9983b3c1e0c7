/*
 * Drives frmMain and PreviewWizard on the test thread with the UI helpers, clicking buttons and
 * setting controls as a user would, then checks what reached the server at localhost. Each wizard
 * test signs in, fills GlobalData.FilteredURLs with UI.Record, opens the wizard and steps through
 * it with btn_Next, whose text (&Next, &Save, &Update) shows which step comes next. Work the form
 * does in the background is awaited with UI.WaitFor, which pumps messages while it polls. Each
 * message box is armed with UI.AnswerMessageBox before the click that shows it, because that click
 * does not return until the box closes. Names from UI.NewName keep each run's stored transactions
 * apart.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using csExWB;
using Xunit;
using static DemoApp.PreviewWizard;

namespace DemoApp.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// One singleton shared by every test instance, so settings a test changes here (Password,
        /// PortNo, FilteredURLs, SaveSequenceName) are still set when the next test starts.
        /// </summary>
        private readonly GlobalData data = GlobalData.getInstance();

        /// <summary>
        /// Runs once, before the first test; without a handler, an exception thrown by a form's
        /// event would not just be printed.
        /// </summary>
        static WizardTests()
        {
            // As Program.Main does: the wizard's Load fails on Mono, which then goes on.
            Application.ThreadException += (sender, e) => System.Console.WriteLine(e.Exception.Message);
        }

        /// <summary>
        /// Show is not modal, so it returns at once and the test keeps driving the form on its own
        /// thread; ActionCode goes into GlobalData before the wizard is built, ToolCode onto the
        /// wizard before Show.
        /// </summary>
        private static PreviewWizard OpenWizard(ToolType tool, ActionType action)
        {
            GlobalData.getInstance().ActionCode = (int)action;
            PreviewWizard wizard = new PreviewWizard();
            wizard.ToolCode = (int)tool;
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void MainWindowSignsInAndRecordsTheUsefulAddresses()
        {
            // Cleared so the final check counts only the addresses this test visits.
            data.FilteredURLs.Clear();
            using (frmMain main = new frmMain())
            {
                main.Show();
                UI.Find<TextBox>(main, "txt_Host").Text = "localhost";
                UI.Find<TextBox>(main, "txt_Port").Text = UI.HttpPort.ToString();
                UI.Find<TextBox>(main, "txt_UserName").Text = UI.User;
                UI.Find<TextBox>(main, "txt_Password").Text = UI.Password;
                UI.Click(main, "btn_SignIn");
                // Read right after the click with no wait, so sign-in is expected to finish inside
                // the click.
                Assert.StartsWith("Signed in", UI.Find<Label>(main, "lbl_SignInStatus").Text);

                ComboBox address = UI.Find<ComboBox>(main, "cmb_Address");
                Label recorded = UI.Find<Label>(main, "lbl_RecordStatus");
                foreach (string url in new[] { "http://shop.example.com/", "http://shop.example.com/site.css", "http://shop.example.com/cart" })
                {
                    address.Text = url;
                    UI.Click(main, "btn_Go");
                    // True only for site.css: that address must be reported as filtered out, the
                    // other two must not be.
                    Assert.Equal(url.EndsWith(".css"), recorded.Text.Contains("is filtered out"));
                }
                // The filtered address still goes into the address history, so all 3 are listed
                // while FilteredURLs keeps 2, in visiting order.
                Assert.Equal(3, address.Items.Count);
                Assert.Equal(new[] { "http://shop.example.com/", "http://shop.example.com/cart" },
                    data.FilteredURLs.Cast<URLData>().Select(u => u.URL).ToArray());
            }
        }

        [Fact]
        public void AppManagerSaveSendsTheEditedStepsAsANewTransaction()
        {
            UI.SignInToAppManager();
            UI.Record("http://shop.example.com/", "http://shop.example.com/login?user=a&next=cart", "http://shop.example.com/cart");
            // The name holds &, +, % and spaces, and one URL has & in its query, to check both
            // survive the save and the lookup, which escapes the name with Uri.EscapeDataString.
            string name = UI.NewName("R&D + QA 100%");
            using (PreviewWizard wizard = OpenWizard(ToolType.ApplicationManager, ActionType.NewSequence))
            {
                DataGridView grid = UI.Find<DataGridView>(wizard, "grid_Steps");
                Assert.Equal(3, grid.Rows.Count);
                // Row 1 gets the step name and row 2 the response code; these rows are read back
                // later as Url element 1 and HTTPResponseCode element 2.
                UI.TypeInto(grid, grid.Rows[1].Cells["StepName"], "Log in");
                UI.TypeInto(grid, grid.Rows[2].Cells["ResponseCode"], "302");
                UI.Click(wizard, "btn_Next");
                Assert.Equal("&Save", UI.Find<Button>(wizard, "btn_Next").Text);

                UserControl screen = UI.Find<UserControl>(wizard, "apmSaveSettings");
                // A name of only a space must be refused: the box is answered OK and Next stays
                // enabled on the same screen.
                UI.Find<TextBox>(screen, "txt_Name").Text = " ";
                UI.AnswerMessageBox("OK");
                UI.Click(wizard, "btn_Next");
                Assert.True(UI.Find<Button>(wizard, "btn_Next").Enabled);

                UI.Find<TextBox>(screen, "txt_Name").Text = name;
                UI.Click(wizard, "btn_Next");
                Label status = UI.Find<Label>(screen, "lbl_StatusText");
                // The save finishes in the background, so the test waits for any status before
                // checking its exact text, which makes a wrong message show in the failure.
                UI.WaitFor(() => status.Text.Length > 0);
                Assert.Equal("Transaction saved successfully", status.Text);
            }
            // Read after the wizard is disposed; all three addresses must come back in recorded
            // order, the query's & intact.
            Assert.Equal(new[] { "http://shop.example.com/", "http://shop.example.com/login?user=a&next=cart", "http://shop.example.com/cart" }, UI.StoredAddresses(name));
            System.Xml.XmlDocument stored = UI.StoredTransaction(name);
            Assert.Equal("Log in", ((System.Xml.XmlElement)stored.GetElementsByTagName("Url")[1]).GetAttribute("stepName"));
            Assert.Equal("302", ((System.Xml.XmlElement)stored.GetElementsByTagName("HTTPResponseCode")[2]).GetAttribute("code"));
        }

        [Fact]
        public void AppManagerUpdateReplacesTheStoredSteps()
        {
            UI.SignInToAppManager();
            string name = UI.NewName("apm-update");
            // The old steps are saved through SaveToAPMServer directly, under the name in
            // SaveSequenceName, so only the update goes through the wizard.
            UI.Record("http://old.example.com/a", "http://old.example.com/b");
            data.SaveSequenceName = name;
            Assert.Equal("Success", GeneralUtils.getInstance().SaveToAPMServer()["Status"]);

            UI.Record("http://new.example.com/1", "http://new.example.com/2", "http://new.example.com/3");
            using (PreviewWizard wizard = OpenWizard(ToolType.ApplicationManager, ActionType.Update))
            {
                UserControl screen = UI.Find<UserControl>(wizard, "apmUpdateScreen1");
                UI.Click(wizard, "btn_Next");
                ComboBox names = UI.Find<ComboBox>(screen, "cmb_TransNames");
                // The first Next fetches the stored names in the background; the wait ends once
                // this test's name is listed.
                UI.WaitFor(() => names.Items.Contains(name));
                names.SelectedItem = name;

                UI.Click(wizard, "btn_Next");
                ListBox stored = UI.Find<ListBox>(screen, "list_StoredSteps");
                Assert.Equal(new[] { "http://old.example.com/a", "http://old.example.com/b" }, stored.Items.Cast<string>().ToArray());
                Assert.Equal(3, UI.Find<ListBox>(screen, "list_RecordedSteps").Items.Count);
                // The compare screen still shows &Next: it takes one more click to reach &Update
                // and a fourth to send it.
                Assert.Equal("&Next", UI.Find<Button>(wizard, "btn_Next").Text);

                UI.Click(wizard, "btn_Next");
                Assert.Equal("&Update", UI.Find<Button>(wizard, "btn_Next").Text);
                UI.Click(wizard, "btn_Next");
                Label status = UI.Find<Label>(screen, "lbl_StatusText");
                UI.WaitFor(() => status.Text == "Transaction updated successfully");
            }
            // The three new addresses replace both old ones outright rather than being added to
            // them.
            Assert.Equal(new[] { "http://new.example.com/1", "http://new.example.com/2", "http://new.example.com/3" }, UI.StoredAddresses(name));
        }

        [Fact]
        public void EvsavoSaveSendsTheStepsWithTheChosenLocations()
        {
            UI.SignInToEvsavo();
            UI.Record("http://shop.example.com/", "http://shop.example.com/cart");
            string name = UI.NewName("evsavo-save");
            // A wizard closed earlier in the session must leave the next one its locations and result.
            using (PreviewWizard earlier = OpenWizard(ToolType.Evsavo, ActionType.NewSequence))
            {
                UI.Click(earlier, "btn_Next");
                UI.WaitFor(() => UI.Find<ComboBox>(earlier, "cmb_PrimaryLocations").Items.Count > 0);
            }
            using (PreviewWizard wizard = OpenWizard(ToolType.Evsavo, ActionType.NewSequence))
            {
                UI.Click(wizard, "btn_Next");
                ComboBox primary = UI.Find<ComboBox>(wizard, "cmb_PrimaryLocations");
                UI.WaitFor(() => primary.Items.Count > 0);
                Assert.Equal("California", primary.SelectedItem);
                primary.SelectedItem = "London";

                // Changing the primary location makes this Next show a message box, answered No;
                // the wizard still moves on to the secondary-location tree.
                UI.AnswerMessageBox("No");
                UI.Click(wizard, "btn_Next");
                Assert.Equal("&Next", UI.Find<Button>(wizard, "btn_Next").Text);

                SecondayLocationTree tree = UI.Find<SecondayLocationTree>(wizard, "secondayLocationTree1");
                foreach (CheckBox box in UI.Find<TableLayoutPanel>(tree, "treeTableLayoutPanel").Controls.OfType<CheckBox>().Where(b => b.Text == "Munich" || b.Text == "Tokyo"))
                {
                    box.Checked = true;
                    // Setting Checked from code is not a click, so each box is also handed to the
                    // tree's CheckBoxClicked, with null event args.
                    tree.CheckBoxClicked(box, null);
                }
                UI.Click(wizard, "btn_Next");
                Assert.Equal("&Save", UI.Find<Button>(wizard, "btn_Next").Text);

                UserControl screen = UI.Find<UserControl>(wizard, "screen_EvsavoSave");
                UI.Find<TextBox>(screen, "txt_Name").Text = name;
                Label status = UI.Find<Label>(screen, "lbl_StatusText");
                // With PortNo at 1 the save must report failure; the same screen then retries on
                // 443 and must succeed, showing a failed save leaves it usable.
                data.PortNo = 1;
                UI.Click(wizard, "btn_Next");
                UI.WaitFor(() => status.Text == "Save Operation : Failed");
                data.PortNo = 443;
                UI.Click(wizard, "btn_Next");
                UI.WaitFor(() => status.Text.Length > 0);
                Assert.Equal("Created Successfully", status.Text);
            }
            System.Xml.XmlElement sequence = UI.StoredTransaction(name).DocumentElement;
            Assert.Equal("London", sequence.GetAttribute("primary"));
            // The checked secondary locations are stored as one comma-joined attribute, in the
            // order they were checked.
            Assert.Equal("Munich,Tokyo", sequence.GetAttribute("secondary"));
            Assert.Equal(new[] { "http://shop.example.com/", "http://shop.example.com/cart" }, UI.StoredAddresses(name));
        }

        [Fact]
        public void EvsavoUpdateShowsTheStoredStepsAndReplacesThem()
        {
            UI.SignInToEvsavo();
            string name = UI.NewName("evsavo-update");
            UI.Record("http://old.example.com/a");
            // The handler checks the direct save's result and is removed straight after the call,
            // so it does not also judge the wizard's save later on.
            GeneralUtils.ProcessSaveResult saved = res => Assert.Equal("Created Successfully", res);
            GeneralUtils.getInstance().processSaveResult += saved;
            GeneralUtils.getInstance().SaveToServer(new Hashtable { { "applicationName", name }, { "pollInterval", 10 } });
            GeneralUtils.getInstance().processSaveResult -= saved;

            UI.Record("http://new.example.com/1", "http://new.example.com/2");
            using (PreviewWizard wizard = OpenWizard(ToolType.Evsavo, ActionType.Update))
            {
                UserControl screen = UI.Find<UserControl>(wizard, "evsavoUpdate");
                Button next = UI.Find<Button>(wizard, "btn_Next");
                UI.Click(wizard, "btn_Next");
                ComboBox names = UI.Find<ComboBox>(screen, "cmb_TransNames");
                UI.WaitFor(() => names.Items.OfType<SequenceData>().Any(s => s.SequenceName == name));
                // The combo holds SequenceData objects, not strings, so the item is found by
                // SequenceName.
                names.SelectedItem = names.Items.OfType<SequenceData>().Single(s => s.SequenceName == name);
                UI.Click(screen, "btn_FetchURL");
                ListBox oldUrls = UI.Find<ListBox>(screen, "list_OldUrls");
                // btn_FetchURL loads the stored steps in the background; one recorded address is
                // expected.
                UI.WaitFor(() => oldUrls.Items.Count == 1);

                UI.Click(wizard, "btn_Next");
                // Unlike the other update flow, one Next after fetching goes straight to &Update.
                Assert.Equal("&Update", next.Text);
                Assert.Equal(new[] { "http://old.example.com/a" }, UI.Find<ListBox>(screen, "list_StoredSteps").Items.Cast<string>().ToArray());
                Assert.Equal(2, UI.Find<ListBox>(screen, "list_RecordedSteps").Items.Count);

                // Back restores &Next; the two clicks that follow return to the compare screen and
                // then send the update.
                UI.Click(wizard, "btn_Back");
                Assert.Equal("&Next", next.Text);
                UI.Click(wizard, "btn_Next");
                UI.Click(wizard, "btn_Next");
                Label status = UI.Find<Label>(screen, "lbl_StatusText");
                UI.WaitFor(() => status.Text.Length > 0);
                // The expected text ends with spaced dots and a trailing space, and must match
                // exactly.
                Assert.Equal("Updated Successfully . . . ", status.Text);
            }
            Assert.Equal(new[] { "http://new.example.com/1", "http://new.example.com/2" }, UI.StoredAddresses(name));
        }

        [Fact]
        public void EvsavoUpdateUnlocksItsScreenWhenTheNamesCannotBeFetched()
        {
            UI.SignInToEvsavo();
            // The wrong password makes the name fetch fail; the combo is disabled at once and must
            // be enabled again once the error box is answered and gone.
            data.Password = "wrong";
            UI.Record("http://shop.example.com/");
            using (PreviewWizard wizard = OpenWizard(ToolType.Evsavo, ActionType.Update))
            {
                ComboBox names = UI.Find<ComboBox>(UI.Find<UserControl>(wizard, "evsavoUpdate"), "cmb_TransNames");
                UI.AnswerMessageBox("OK");
                UI.Click(wizard, "btn_Next");
                Assert.False(names.Enabled);
                UI.WaitFor(() => names.Enabled && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
            }
        }

        [Fact]
        public void WizardRefusesNoStepsGoesBackAndReopensTheButtonsAfterAFailedSave()
        {
            UI.SignInToAppManager();
            data.FilteredURLs.Clear();
            using (PreviewWizard wizard = OpenWizard(ToolType.ApplicationManager, ActionType.NewSequence))
            {
                Button next = UI.Find<Button>(wizard, "btn_Next");
                Button back = UI.Find<Button>(wizard, "btn_Back");
                UI.AnswerMessageBox("OK");
                // With no steps recorded the first Next is refused with a box, so the wizard stays
                // on its first screen and Back stays disabled.
                UI.Click(wizard, "btn_Next");
                Assert.False(back.Enabled);

                // Recorded after the wizard opened; with one address the same click now moves on.
                UI.Record("http://shop.example.com/");
                UI.Click(wizard, "btn_Next");
                Assert.True(back.Enabled);
                UI.Click(wizard, "btn_Back");
                Assert.False(back.Enabled);
                Assert.Equal("&Next", next.Text);

                UI.Click(wizard, "btn_Next");
                UI.Find<TextBox>(UI.Find<UserControl>(wizard, "apmSaveSettings"), "txt_Name").Text = UI.NewName("refused");
                data.Password = "wrong";
                UI.Click(wizard, "btn_Next");
                // Both buttons are locked while the failing save runs and must be unlocked when it
                // ends, with Cancel renamed &Close.
                Assert.False(next.Enabled);
                UI.WaitFor(() => next.Enabled && back.Enabled);
                Assert.Equal("&Close", UI.Find<Button>(wizard, "btn_Cancel").Text);
                UI.Click(wizard, "btn_Cancel");
                // Closing after a save attempt leaves Cancel false; a wizard closed without one,
                // below, reports Cancel true.
                Assert.False(wizard.Cancel);
            }
            using (PreviewWizard wizard = OpenWizard(ToolType.ApplicationManager, ActionType.NewSequence))
            {
                UI.Click(wizard, "btn_Cancel");
                Assert.True(wizard.Cancel);
            }
        }
    }
}
