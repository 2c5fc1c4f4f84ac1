/*
 * Checks the switch template and management user template tabs: showing and editing a template's
 * command text, deleting with a Yes answer, and creating or editing management user templates,
 * including a stopped server and a name already taken. Dialogs are answered through app.OnDialog
 * and app.Save, and confirmations through the app.Replies queue.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace HTTPWebCallApplication.Tests
{
    [TestFixture]
    public class TemplateTests
    {
        [Test]
        public void SwitchTemplate_DoubleClickShowsCommandText()
        {
            using (var app = new App())
            {
                DataGridViewRow row = app.Select("DGVSwitchTemplates", "Name", "core-switch");
                // OnCellContentDoubleClick is protected, so it is invoked by reflection with
                // column 1 and the selected row's index, which raises CellContentDoubleClick as a
                // real double-click would.
                typeof(DataGridView).GetMethod("OnCellContentDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(app.Grid("DGVSwitchTemplates"), new object[] { new DataGridViewCellEventArgs(1, row.Index) });
                StringAssert.StartsWith("system name {{hostname}}\r\nsystem location {{location}}\r\n", app.Get<TextBox>("txtSwitchTemplates").Text);
            }
        }

        [Test]
        public void SwitchTemplate_EditedTextIsSavedAndShownInTheGrid()
        {
            using (var app = new App())
            {
                app.Select("DGVSwitchTemplates", "Name", "core-switch");
                // Appends one command line with a CRLF ending to the template text before saving.
                app.OnDialog(app.Save(d => ((TextBox)App.Field(d, "txtTemplateData")).AppendText("ntp server {{ntp}}\r\n")));
                app.Click("btnSTOpenTemplate");
                // The saved command string in the grid uses plain LF breaks, so the appended line
                // comes back as "ntp server {{ntp}}\n" after the existing "save config" line.
                app.WaitFor(() => app.Select("DGVSwitchTemplates", "Name", "core-switch").Cells["commandString"].Value.ToString().EndsWith("save config\nntp server {{ntp}}\n"), "saved template");
                // Exactly one message may appear, and it must report SUCCESS.
                StringAssert.Contains("SUCCESS", app.Messages.Single());
            }
        }

        [Test]
        public void SwitchTemplate_DeleteAnsweredYesRemovesIt()
        {
            using (var app = new App())
            {
                app.Select("DGVSwitchTemplates", "Name", "core-switch");
                // The queued Yes answers the delete confirmation.
                app.Replies.Enqueue(DialogResult.Yes);
                app.Click("btnDeleteTemplate");
                app.WaitForMessage("Switch Template is deleted!");
                app.WaitFor(() => app.Grid("DGVSwitchTemplates").Rows.Count == 1, "template list");
                Assert.AreEqual(new[] { "access-switch" }, app.Column("DGVSwitchTemplates", "Name"));
            }
        }

        /// <summary>
        /// Returns a fill action for a management user dialog; a null name leaves the name box as
        /// it is, which the edit test uses to keep the existing name.
        /// </summary>
        static Action<Form> FillManagementUser(string name, string snmpUser)
        {
            return d =>
            {
                if (name != null)
                    ((TextBox)App.Field(d, "txtName")).Text = name;
                ((TextBox)App.Field(d, "txtSnmpUsername")).Text = snmpUser;
                ((TextBox)App.Field(d, "txtSnmpCredentialsType")).Text = "SNMPv3";
            };
        }

        /// <summary>
        /// Like Rule in the rules tests, this gives "" when no row has the name, so WaitFor keeps
        /// polling until it appears.
        /// </summary>
        static string SnmpUser(App app, string name) =>
            Convert.ToString(App.Rows(app.Grid("DGVManagementUser")).FirstOrDefault(r => (string)r.Cells["Name"].Value == name)?.Cells["SNMP Username"].Value);

        [Test]
        public void ManagementUser_NewTemplateAppearsInTheGrid()
        {
            using (var app = new App())
            {
                app.OnDialog(app.Save(FillManagementUser("branch-mgmt", "branchsnmp")));
                app.Click("btnManagementUserNew");
                app.WaitFor(() => SnmpUser(app, "branch-mgmt") == "branchsnmp", "new template");
            }
        }

        [Test]
        public void ManagementUser_EditedSnmpUserShowsInTheGridAndOtherFieldsStay()
        {
            using (var app = new App())
            {
                app.Select("DGVManagementUser", "Name", "default-mgmt");
                string shown = null;
                app.OnDialog(app.Save(d =>
                {
                    // The FTP/CLI user name is captured before the SNMP change, and afterwards it
                    // must still be cliadmin both in the dialog and in the grid.
                    shown = ((TextBox)App.Field(d, "txtFtpCLIUsername")).Text;
                    FillManagementUser(null, "newsnmp")(d);
                }));
                app.Click("btnManagementUserEdit");
                app.WaitFor(() => SnmpUser(app, "default-mgmt") == "newsnmp", "edited template");
                Assert.AreEqual("cliadmin", shown);
                Assert.AreEqual("cliadmin", app.Select("DGVManagementUser", "Name", "default-mgmt").Cells["FTP/CLI Username"].Value);
            }
        }

        [Test]
        public void ManagementUser_EditWithTheServerGone_ReportsTheError()
        {
            using (var app = new App())
            {
                app.Select("DGVManagementUser", "Name", "default-mgmt");
                // The server is stopped after the grids are loaded, so the edit click must end in
                // a message starting with "Exception: ".
                app.StopServer();
                app.Click("btnManagementUserEdit");
                app.WaitForMessage("Exception: ");
            }
        }

        [Test]
        public void ManagementUser_NewWithATakenNameIsRefused()
        {
            using (var app = new App())
            {
                // readonly-mgmt already exists, so the save is refused and its SNMP user must stay
                // snmpreader.
                app.OnDialog(app.Save(FillManagementUser("readonly-mgmt", "other"), keepOpen: true));
                app.Click("btnManagementUserNew");
                Assert.AreEqual(1, app.ClosedAfterSave, "the dialog stays open after a refused save");
                StringAssert.Contains("FAILURE", app.Messages.Single());
                Assert.AreEqual("snmpreader", SnmpUser(app, "readonly-mgmt"));
            }
        }

        [Test]
        public void ManagementUser_DeleteAnsweredYesRemovesIt()
        {
            using (var app = new App())
            {
                app.Select("DGVManagementUser", "Name", "readonly-mgmt");
                // The queued Yes answers the delete confirmation, leaving only default-mgmt.
                app.Replies.Enqueue(DialogResult.Yes);
                app.Click("btnDeleteManagementUser");
                app.WaitForMessage("Management User Template is deleted!");
                app.WaitFor(() => app.Grid("DGVManagementUser").Rows.Count == 1, "template list");
                Assert.AreEqual(new[] { "default-mgmt" }, app.Column("DGVManagementUser", "Name"));
            }
        }
    }
}
