/*
 * Checks the provisioning rules tab: creating a rule from a selected device, editing a rule, a
 * refused save, opening a rule's template, CSV export and import, and an import with the server
 * stopped. Rule dialogs are answered through app.OnDialog, mostly with app.Save wrapping an action
 * that reads and fills the dialog's fields. The Rule helper reads one cell of the rules grid by
 * serial number, which lets WaitFor poll until a change shows up.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace HTTPWebCallApplication.Tests
{
    [TestFixture]
    public class RuleTests
    {
        /// <summary>
        /// Sets the template combo by its text, not by picking a list item.
        /// </summary>
        static void SetTemplate(Form d, string template) => ((ComboBox)App.Field(d, "CBProvisioningTemplate")).Text = template;

        /// <summary>
        /// Gives an empty string when no row has the serial, because the null-conditional yields
        /// null and Convert.ToString turns a null object into "", so a WaitFor comparison simply
        /// stays false until the row appears.
        /// </summary>
        static string Rule(App app, string serial, string column) =>
            Convert.ToString(App.Rows(app.Grid("DGVProvisioning")).FirstOrDefault(r => (string)r.Cells["Serial Number"].Value == serial)?.Cells[column].Value);

        [Test]
        public void RuleFromSelectedDevice_AppearsInTheRulesGrid()
        {
            using (var app = new App())
            {
                // SN1003C is the device without a rule yet, so the create button starts from this
                // device.
                app.Select("DGVDevices", "serialNumber", "SN1003C");
                string serialShown = null;
                app.OnDialog(app.Save(d =>
                {
                    serialShown = ((TextBox)App.Field(d, "txtSerial")).Text;
                    SetTemplate(d, "core-switch");
                }));
                app.Click("btnDeviceCreateProvRule");
                Assert.AreEqual("SN1003C", serialShown);
                // Only the template is chosen in the dialog, yet the new rule must come back
                // PENDING and with default-mgmt as its management user template.
                app.WaitFor(() => Rule(app, "SN1003C", "Provisioning Template") == "core-switch", "new rule");
                Assert.AreEqual("PENDING", Rule(app, "SN1003C", "Provisioning State"));
                Assert.AreEqual("default-mgmt", Rule(app, "SN1003C", "Mgt User Template"));
            }
        }

        [Test]
        public void EditRule_ShowsTheRuleAndSavesTheNewTemplate()
        {
            using (var app = new App())
            {
                app.Select("DGVProvisioning", "Serial Number", "SN1002B");
                string[] shown = null;
                app.OnDialog(app.Save(d =>
                {
                    // Reads serial, provisioning template, value mapping and management user
                    // template in that order, to compare with what SN1002B holds in the grid.
                    shown = new[] { "txtSerial", "CBProvisioningTemplate", "txtValueMapping", "CBMgtUserTemplate" }.Select(c => ((Control)App.Field(d, c)).Text).ToArray();
                    SetTemplate(d, "core-switch");
                }));
                app.Click("btnEditDevice");
                Assert.AreEqual(new[] { "SN1002B", "access-switch", "access-floor2", "readonly-mgmt" }, shown);
                app.WaitFor(() => Rule(app, "SN1002B", "Provisioning Template") == "core-switch", "edited rule");
                // Still two rows: editing replaces the rule rather than adding another.
                Assert.AreEqual(2, app.Grid("DGVProvisioning").Rows.Count);
            }
        }

        [Test]
        public void NewRule_RefusedByTheServer_KeepsTheDialogOpen()
        {
            using (var app = new App())
            {
                // SN1001A already has a rule, so the server refuses the save; the test expects
                // exactly one FAILURE message and the rules grid still at two rows.
                app.OnDialog(app.Save(d => ((TextBox)App.Field(d, "txtSerial")).Text = "SN1001A", keepOpen: true));
                app.Click("btnNewDeviceRule");
                Assert.AreEqual(1, app.ClosedAfterSave, "the dialog stays open after a refused save");
                Assert.AreEqual(1, app.Messages.Count(m => m.Contains("FAILURE")));
                Assert.AreEqual(2, app.Grid("DGVProvisioning").Rows.Count);
            }
        }

        [Test]
        public void OpenRuleTemplate_ShowsItsCommandText()
        {
            using (var app = new App())
            {
                app.Select("DGVProvisioning", "Serial Number", "SN1001A");
                string text = null;
                app.OnDialog(d =>
                {
                    text = ((TextBox)App.Field(d, "txtTemplateData")).Text;
                    d.Close();
                    return true;
                });
                app.Click("btnOpenTemplate");
                app.WaitFor(() => text != null, "template window");
                // The dialog shows the template with CRLF line breaks.
                StringAssert.StartsWith("system name {{hostname}}\r\nvlan {{vlan_id}}", text);
            }
        }

        [Test]
        public void ExportThenImport_WritesCsvAndCreatesRulesWithALog()
        {
            using (var app = new App())
            {
                string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                // The queued path is what the export click writes to; the same is done before each
                // import below.
                app.Files.Enqueue(csv);
                app.Click("btnProvisioningExport");
                string[] lines = File.ReadAllLines(csv);
                // The header and each row end with a comma; three lines means the header plus the
                // two rules.
                Assert.AreEqual("Serial Number,Provisioning State,Provisioning Template,Value Mapping,Mgt User Template,", lines[0]);
                Assert.AreEqual("SN1001A,COMPLETED,access-switch,access-floor1,default-mgmt,", lines[1]);
                Assert.AreEqual(3, lines.Length);

                // Four import rows: SN1003C is valid and succeeds, SN1004D names an unknown
                // template, SN1001A already has a rule and fails on the server, and SN1005E is cut
                // short so its management user template is missing. That gives one success and
                // three failures in the log.
                File.WriteAllLines(csv, new[] { lines[0], "SN1003C,,core-switch,,default-mgmt,", "SN1004D,,no-such-template,,default-mgmt,", lines[1], "SN1005E,,core-switch" });
                app.Files.Enqueue(csv);
                app.Click("btnImportRules");
                app.WaitForMessage("Import finished");
                string log = File.ReadAllText(app.Form.LogFolder + "\\ProvisioningRules_last_import_result.txt");
                StringAssert.Contains("SN1003C: SUCCESS", log);
                StringAssert.Contains("SN1004D: Invalid paramter. Provisioning Template : False", log);
                StringAssert.Contains("SN1001A: FAILURE", log);
                StringAssert.Contains("SN1005E: Invalid paramter. Provisioning Template : True; Management User Template : False", log);
                StringAssert.EndsWith("Success: 1 | Failure: 3\r\n", log);
                // The debug box must show exactly the text written to the log file.
                Assert.AreEqual(log, app.Get<TextBox>("txtProvisioningRulesDebug").Text);
                app.WaitFor(() => Rule(app, "SN1003C", "Provisioning Template") == "core-switch", "imported rule");

                // A header-only file must still finish and log zero counts. The wait counts two
                // "Import finished" messages, because the first import's message is already
                // recorded.
                File.WriteAllLines(csv, new[] { lines[0] });
                app.Files.Enqueue(csv);
                app.Click("btnImportRules");
                app.WaitFor(() => app.Messages.Count(m => m.Contains("Import finished")) == 2, "second import");
                StringAssert.EndsWith("Success: 0 | Failure: 0\r\n", File.ReadAllText(app.Form.LogFolder + "\\ProvisioningRules_last_import_result.txt"));
            }
        }

        [Test]
        public void Import_ServerGone_FailsTheRuleAndFinishes()
        {
            using (var app = new App())
            {
                string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                File.WriteAllLines(csv, new[] { "Serial Number,Provisioning State,Provisioning Template,Value Mapping,Mgt User Template,", "SN1003C,,core-switch,,default-mgmt," });
                // The server is stopped before the import, so the row fails with the error text
                // after "FAILURE: " and the import still finishes with its counts.
                app.StopServer();
                app.Files.Enqueue(csv);
                app.Click("btnImportRules");
                app.WaitForMessage("Import finished");
                string log = File.ReadAllText(app.Form.LogFolder + "\\ProvisioningRules_last_import_result.txt");
                StringAssert.Contains("SN1003C: FAILURE: ", log);
                StringAssert.EndsWith("Success: 0 | Failure: 1\r\n", log);
            }
        }
    }
}
