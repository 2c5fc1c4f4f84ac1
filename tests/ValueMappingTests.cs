/*
 * Drives the value-mapping tab of the WinForms application end to end through an App harness and
 * checks grid cells, status messages and the debug text box. Each test creates an App in a using
 * block, and most call Load first so the grid holds the two access-switch mappings before acting.
 * File paths and confirmation answers are queued on app.Files and app.Replies before the click
 * that uses them. Dialog behavior is scripted by OnDialog callbacks registered before the click
 * that opens the dialog. The later tests call StopServer and then check the error each action
 * reports.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace HTTPWebCallApplication.Tests
{
    [TestFixture]
    public class ValueMappingTests
    {
        /// <summary>
        /// Picks the template by exact text and clears the grid's DataSource, so an earlier load
        /// with the same row count cannot satisfy the wait before the refresh arrives; then it
        /// polls until the grid has exactly rows rows, e.g. Load(app, "core-switch", 0) waits for
        /// an empty grid.
        /// </summary>
        static void Load(App app, string template, int rows)
        {
            ComboBox templates = app.Get<ComboBox>("CBvaluemappingswitchtemplate");
            app.Show(templates);
            templates.SelectedIndex = templates.FindStringExact(template);
            app.Grid("DGVValueMapping").DataSource = null;
            app.Click("btnValueMappingsRefresh");
            app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == rows, rows + " value mappings");
        }

        /// <summary>
        /// Finds the row whose name cell equals mapping and reads the cell in the column named
        /// variable; Convert.ToString turns a null cell into an empty string.
        /// </summary>
        static string Value(App app, string mapping, string variable) =>
            Convert.ToString(app.Select("DGVValueMapping", "name", mapping).Cells[variable].Value);

        [Test]
        public void Load_FillsTheGridWithTheTemplatesMappings()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                // The first two columns are name and templateName, followed by the template's
                // variables in order, six columns in all.
                Assert.AreEqual(new[] { "name", "templateName", "hostname", "vlan_id", "vlan_name", "mgmt_ip" },
                    app.Grid("DGVValueMapping").Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
                Assert.AreEqual("120", Value(app, "access-floor2", "vlan_id"));
                Assert.IsTrue(app.Grid("DGVValueMapping").Columns["name"].ReadOnly);

                // core-switch has no mappings, so the load expects zero rows and the tab reports
                // that no attributes are defined.
                Load(app, "core-switch", 0);
                app.WaitForMessage("No Value Mapping Attributes defined");
            }
        }

        [Test]
        public void EditedCell_IsSavedAndReadBack()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                // Quotes and a backslash check that the value survives save and reload without
                // escaping.
                app.Select("DGVValueMapping", "name", "access-floor1").Cells["hostname"].Value = "edited \"sw\" \\1";
                app.Click("btnValueMappingSave");
                // Both rows of the grid are counted on save, not only the edited one.
                app.WaitForMessage("Success: 2 | Failure: 0");
                Load(app, "access-switch", 2);
                Assert.AreEqual("edited \"sw\" \\1", Value(app, "access-floor1", "hostname"));
                // The untouched row keeps its value.
                Assert.AreEqual("floor2-sw", Value(app, "access-floor2", "hostname"));
            }
        }

        [Test]
        public void ExportDeleteImport_RoundTrips()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                // A new GUID names the file, so separate runs never share it.
                string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                app.Files.Enqueue(csv);
                app.Click("btnValueMappingExport");
                // The header ends with a trailing comma, so every field is followed by a comma.
                Assert.AreEqual("name,templateName,hostname,vlan_id,vlan_name,mgmt_ip,", File.ReadLines(csv).First());
                // Puts raw double quotes into the vlan_name field of access-floor2, which the
                // import must keep as literal characters.
                File.WriteAllText(csv, File.ReadAllText(csv).Replace(",floor2,", ",floor2 \"b\","));

                app.Select("DGVValueMapping", "name", "access-floor2");
                // This queued Yes answers the delete confirmation.
                app.Replies.Enqueue(DialogResult.Yes);
                app.Click("btnValueMappingDelete");
                app.WaitForMessage("Value Mapping is deleted!");
                app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == 1, "one mapping left");

                app.Files.Enqueue(csv);
                app.Click("btnValueMappingImport");
                app.WaitForMessage("Import finished");
                app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == 2, "imported mapping");
                Assert.AreEqual("10.1.2.11", Value(app, "access-floor2", "mgmt_ip"));
                Assert.AreEqual("floor2 \"b\"", Value(app, "access-floor2", "vlan_name"));
                // The file still holds both exported rows; only access-floor2 is recreated, so the
                // log ends with one success and one failure.
                StringAssert.EndsWith("Success: 1 | Failure: 1\r\n", app.Get<TextBox>("txtValueMappingsDebug").Text);
            }
        }

        [Test]
        public void NewMapping_DialogAsksForEachTemplateVariableAndSaves()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                string[] asked = null;
                // The new-mapping dialog is recognized by its lbl_ labels. The callback records
                // their texts, then saves with a name and vlan_id filled in.
                app.OnDialog(d =>
                {
                    var labels = d.Controls.OfType<Label>().Where(l => l.Name.StartsWith("lbl_")).Select(l => l.Text).ToArray();
                    if (labels.Length == 0)
                        return false;
                    asked = labels;
                    return app.Save(f =>
                    {
                        ((TextBox)App.Field(f, "txtValueMappingName")).Text = "access-floor3";
                        f.Controls["txt_vlan_id"].Text = "130";
                    })(d);
                });
                app.Click("btnValueMappingNew");
                // The dialog asks only for the template's variables, not for name or templateName.
                Assert.AreEqual(new[] { "hostname", "vlan_id", "vlan_name", "mgmt_ip" }, asked);
                app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == 3, "new mapping");
                Assert.AreEqual("130", Value(app, "access-floor3", "vlan_id"));
                // Exactly one message is shown, carrying the 201 result code of the create
                // request.
                StringAssert.Contains("Result code: 201", app.Messages.Single());
            }
        }

        [Test]
        public void NewMapping_TemplatePickedAgainBeforeTheAnswer_AsksOnlyForItsVariables()
        {
            using (var app = new App())
            {
                string[] asked = null;
                // Picks core-switch and then access-switch before either answer arrives. After
                // both variable requests are seen, it waits a further 500 ms for late replies. The
                // labels must still match access-switch, the last pick.
                app.OnDialog(d =>
                {
                    var templates = (ComboBox)App.Field(d, "CBValueMappingTemplateName");
                    // Clearing Calls makes the count below include only the two requests made by
                    // these selections.
                    app.Calls.Clear();
                    templates.SelectedIndex = templates.FindStringExact("core-switch");
                    templates.SelectedIndex = templates.FindStringExact("access-switch");
                    app.WaitFor(() => app.Calls.Count(c => c.EndsWith("variables")) >= 2, "both requests");
                    DateTime settled = DateTime.Now.AddMilliseconds(500);
                    app.WaitFor(() => DateTime.Now > settled, "the answers");
                    asked = d.Controls.OfType<Label>().Where(l => l.Name.StartsWith("lbl_")).Select(l => l.Text).ToArray();
                    d.Close();
                    return true;
                });
                app.Click("btnValueMappingNew");
                Assert.AreEqual(new[] { "hostname", "vlan_id", "vlan_name", "mgmt_ip" }, asked);
            }
        }

        [Test]
        public void ServerGone_TabReportsEachError()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                // A one-row file in the export's format, with a trailing comma after each field.
                File.WriteAllLines(csv, new[] { "name,templateName,hostname,", "access-floor3,access-switch,floor3-sw," });
                app.StopServer();
                app.Click("btnValueMappingsRefresh");
                app.WaitForMessage("Exception: ");

                app.Files.Enqueue(csv);
                app.Click("btnValueMappingImport");
                // The import and the refresh after it each report an exception, so the test waits
                // for the second one.
                app.WaitFor(() => app.Messages.Count(m => m.StartsWith("Exception: ")) == 2, "the refresh after the import");
                string log = app.Get<TextBox>("txtValueMappingsDebug").Text;
                // Each failed row is logged with its template name before FAILURE.
                StringAssert.Contains("\r\naccess-switch: FAILURE: ", log);
                StringAssert.EndsWith("Success: 0 | Failure: 1\r\n", log);

                app.Select("DGVValueMapping", "name", "access-floor1");
                app.Replies.Enqueue(DialogResult.Yes);
                app.Click("btnValueMappingDelete");
                app.WaitForMessage("Value Mapping not deleted: Something went wrong.");
            }
        }

        [Test]
        public void ServerGone_NewMappingDialogReportsTheErrorAndStaysOpen()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                // The fill step stops the server, so the save request that follows fails.
                var save = app.Save(d => app.StopServer(), keepOpen: true);
                // The && short-circuits, so save runs only on the dialog that has lbl_ labels.
                app.OnDialog(d => d.Controls.OfType<Label>().Any(l => l.Name.StartsWith("lbl_")) && save(d));
                app.Click("btnValueMappingNew");
                Assert.AreEqual(1, app.ClosedAfterSave, "the dialog stays open after a failed save");
                StringAssert.StartsWith("Response: Something went wrong.", app.Messages[0]);

                // This time the template request fails when the dialog opens; the callback closes
                // it only after that failure has been reported.
                app.OnDialog(d =>
                {
                    if (!app.Messages.Any(m => m.StartsWith("Switch Template: Something went wrong.")))
                        return false;
                    d.Close();
                    return true;
                });
                app.Click("btnValueMappingNew");
                app.WaitForMessage("Switch Template: Something went wrong.");
                // Each closed dialog is followed by a refresh that fails, giving two exception
                // messages.
                app.WaitFor(() => app.Messages.Count(m => m.StartsWith("Exception: ")) == 2, "a refresh after each dialog");
            }
        }
    }
}
