/*
 * Drives the main form through the App harness and checks what the user would see after startup,
 * login, edition choice, filtering, refreshes, debug mode, the embedded web pages, the about box,
 * logout and closing. Each test builds its own App inside a using block, either with login: false,
 * which leaves the form at the sign-in stage, or with the default, which the tests treat as signed
 * in with every grid already loaded. Controls are reached by their designer names through app.Get,
 * app.Grid and App.Field. Because many clicks finish their work later, the tests poll with WaitFor
 * or WaitForMessage instead of asserting right after the click.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace HTTPWebCallApplication.Tests
{
    [TestFixture]
    public class MainWindowTests
    {
        /// <summary>
        /// Only pages 1 to 5 are checked: page 0 holds the sign-in fields and must stay usable, and
        /// the debug page at index 6 is not part of the lock. A failure message names both the page
        /// and the control.
        /// </summary>
        static void AssertTabsEnabled(App app, bool enabled)
        {
            TabControl tabs = app.Get<TabControl>("tabControl1");
            for (int i = 1; i <= 5; i++)
                foreach (Control control in tabs.TabPages[i].Controls)
                    Assert.AreEqual(enabled, control.Enabled, tabs.TabPages[i].Name + " " + control.Name);
        }

        [Test]
        public void Start_ShowsInfoTextNotConnectedAndLocksTheDataTabs()
        {
            using (var app = new App(login: false))
            {
                // The info box must hold exactly the text of SPTinfo.txt, read from the working
                // directory.
                Assert.AreEqual(File.ReadAllText("SPTinfo.txt"), app.Get<TextBox>("textBox1").Text);
                Assert.AreEqual("Not Connected", app.Get<ToolStripStatusLabel>("toolStripStatusLabel").Text);
                AssertTabsEnabled(app, false);
                // Six pages with TPDebug absent: the debug page is only inserted when the debug
                // box is checked.
                Assert.AreEqual(6, app.Get<TabControl>("tabControl1").TabPages.Count);
                Assert.IsFalse(app.Get<TabControl>("tabControl1").TabPages.Contains(app.Get<TabPage>("TPDebug")));
            }
        }

        [Test]
        public void Login_RefusesBadUrlAndWrongPasswordThenLoadsEverything()
        {
            using (var app = new App(login: false))
            {
                // A bare address with no scheme must be refused before any request goes out, so
                // app.Calls, which records the requests the server received, stays empty.
                app.Get<TextBox>("txtUrl").Text = "127.0.0.1";
                app.Click("btnLogin");
                app.WaitForMessage("Invalid URL");
                Assert.IsEmpty(app.Calls);

                // A wrong password does reach the server, and its Unauthorized reply must leave
                // the data tabs locked.
                app.Login("wrong");
                app.WaitForMessage("Login Error: Unauthorized");
                AssertTabsEnabled(app, false);

                app.Login(App.Password);
                // After a good login every grid is filled at once: two rules, two switch
                // templates, three devices and two management user templates.
                Assert.AreEqual(2, app.Grid("DGVProvisioning").Rows.Count);
                Assert.AreEqual(new[] { "access-switch", "core-switch" }, app.Column("DGVSwitchTemplates", "Name"));
                Assert.AreEqual(new[] { "SN1001A", "SN1002B", "SN1003C" }, app.Column("DGVDevices", "serialNumber"));
                Assert.AreEqual(new[] { "default-mgmt", "readonly-mgmt" }, app.Column("DGVManagementUser", "Name"));
                AssertTabsEnabled(app, true);
            }
        }

        [Test]
        public void Edition_PicksTheDeviceInventoryCall()
        {
            using (var app = new App())
            {
                // Each pair is a radio button name and the single request expected for the device
                // list: the cirrus edition posts to the license inventory, the 2500 edition gets
                // api/devices.
                foreach (var edition in new[] { ("RBovcirrus4", "POST api/inventory/license/devices"), ("RBov2500", "GET api/devices") })
                {
                    RadioButton radio = app.Get<RadioButton>(edition.Item1);
                    app.Show(radio);
                    radio.PerformClick();
                    // Emptying the grid and the call record first means the wait for three rows
                    // and the one-call check only see what this click caused, not the login load.
                    app.Grid("DGVDevices").DataSource = null;
                    app.Calls.Clear();
                    app.Click("btnGetDevices");
                    app.WaitFor(() => app.Grid("DGVDevices").Rows.Count == 3, "devices");
                    Assert.AreEqual(new[] { edition.Item2 }, app.Calls.ToArray());
                    // Both endpoints must fill the same columns, so SN1001A shows the same model
                    // name under either edition.
                    Assert.AreEqual("Switch-24P", app.Select("DGVDevices", "serialNumber", "SN1001A").Cells["modelName"].Value);
                }
            }
        }

        [Test]
        public void DeviceFilter_LeavesOnlyMatchingRows()
        {
            using (var app = new App())
            {
                TextBox filter = app.Get<TextBox>("txtFilterDevices");
                app.Show(filter);
                // "core" matches only SN1003C; an unbalanced bracket must empty the grid without
                // throwing, and an empty filter brings back all three rows.
                filter.Text = "core";
                Assert.AreEqual(new[] { "SN1003C" }, app.Column("DGVDevices", "serialNumber"));
                filter.Text = "[";
                Assert.AreEqual(0, app.Grid("DGVDevices").Rows.Count);
                filter.Text = "";
                Assert.AreEqual(3, app.Grid("DGVDevices").Rows.Count);
            }
        }

        [Test]
        public void RefreshButtons_ReloadTheirGrids()
        {
            using (var app = new App())
            {
                // Two different buttons reload the rules grid. Clearing the data source before
                // each click means any rows seen afterwards can only come from that reload.
                var refreshes = new[] { ("btnGetProvisioningRules", "DGVProvisioning"), ("btnRefresh", "DGVProvisioning"),
                    ("btnSwitchTemplates", "DGVSwitchTemplates"), ("btnManagementUserRefresh", "DGVManagementUser") };
                foreach (var refresh in refreshes)
                {
                    app.Grid(refresh.Item2).DataSource = null;
                    app.Click(refresh.Item1);
                    app.WaitFor(() => app.Grid(refresh.Item2).Rows.Count > 0, refresh.Item1);
                }
            }
        }

        [Test]
        public void NothingSelected_GridButtonsDoNothing()
        {
            using (var app = new App())
            {
                // Each pair is a grid and a button that acts on that grid's selected row; with the
                // selection cleared, none of them may show a message.
                var buttons = new[] { ("DGVManagementUser", "btnManagementUserEdit"), ("DGVManagementUser", "btnDeleteManagementUser"),
                    ("DGVSwitchTemplates", "btnSTOpenTemplate"), ("DGVValueMapping", "btnValueMappingDelete") };
                foreach (var button in buttons)
                {
                    app.Show(app.Grid(button.Item1));
                    app.Grid(button.Item1).ClearSelection();
                    app.Click(button.Item2);
                }
                // Lets any handler work still queued on the UI thread run before checking that no
                // message was recorded.
                Application.DoEvents();
                Assert.IsEmpty(app.Messages);
            }
        }

        [Test]
        public void Debug_ShowsAndHidesTheDebugTab()
        {
            using (var app = new App())
            {
                CheckBox debug = app.Get<CheckBox>("chbDebug");
                TabControl tabs = app.Get<TabControl>("tabControl1");
                // Checking the box puts TPDebug at index 6, after the six normal pages, shows the
                // access token, and leaves the last result in txtResults, which must parse as
                // JSON.
                debug.Checked = true;
                Assert.AreSame(app.Get<TabPage>("TPDebug"), tabs.TabPages[6]);
                Assert.IsTrue(app.Get<TextBox>("txtAccessToken").Visible);
                Assert.IsNotEmpty(app.Get<TextBox>("txtAccessToken").Text);
                Assert.DoesNotThrow(() => Newtonsoft.Json.Linq.JToken.Parse(app.Get<TextBox>("txtResults").Text));
                Assert.IsTrue(app.Get<Button>("btnDebugOpenLogSPT").Enabled);
                // Unchecking removes the page again, back to six, and hides the token box.
                debug.Checked = false;
                Assert.AreEqual(6, tabs.TabPages.Count);
                Assert.IsFalse(app.Get<TextBox>("txtAccessToken").Visible);
            }
        }

        [Test]
        public void WebPages_OpenOnTheirAddressAndSignIn()
        {
            using (var app = new App())
            {
                // Each button is paired with the hash route that must follow the server URL in the
                // browser address.
                var buttons = new[] { ("btnOpenOmniVistaMain", "#/dashboard"), ("btnOpenWebProvisioning", "#/preProvisioning/rules"), ("btnOpenOmniVistaDevices", "#/inventory/device-catalog") };
                foreach (var button in buttons)
                {
                    CefSharp.WinForms.ChromiumWebBrowser browser = null;
                    // The handler returns false while the dialog has no browser or no script
                    // queued yet, and closes the dialog once both are there; browser keeps the
                    // last one found for the asserts below.
                    app.OnDialog(d =>
                    {
                        browser = d.Controls.OfType<CefSharp.WinForms.ChromiumWebBrowser>().FirstOrDefault();
                        if (browser == null || browser.Scripts.Count == 0)
                            return false;
                        d.Close();
                        return true;
                    });
                    app.Click(button.Item1);
                    Assert.AreEqual(app.Url + button.Item2, browser.Address);
                    // Exactly one script must have been queued, and it must carry the quoted
                    // argument pair shown.
                    StringAssert.Contains("(\"admin\", \"switch\")", browser.Scripts.Single());
                }
            }
        }

        [Test]
        public void About_ShowsTheVersion()
        {
            using (var app = new App(login: false))
            {
                string version = null;
                app.OnDialog(d =>
                {
                    // App.Field reaches the dialog's labelVersion control by its field name.
                    version = ((Label)App.Field(d, "labelVersion")).Text;
                    d.Close();
                    return true;
                });
                app.Click("btnAbout");
                app.WaitFor(() => version != null, "about box");
                // The about box must show the version of the assembly that contains Form1.
                StringAssert.Contains(typeof(Form1).Assembly.GetName().Version.ToString(), version);
            }
        }

        [Test]
        public void Logout_LocksTabsAndEmptiesGrids()
        {
            using (var app = new App())
            {
                app.Click("btnLogout");
                // The status text changing to "Logged out" marks the end of the logout work, so
                // the checks below wait for it.
                app.WaitFor(() => app.Get<ToolStripStatusLabel>("toolStripStatusLabel").Text == "Logged out", "logout");
                AssertTabsEnabled(app, false);
                foreach (string grid in new[] { "DGVDevices", "DGVManagementUser", "DGVProvisioning", "DGVSwitchTemplates" })
                    Assert.AreEqual(0, app.Grid(grid).Rows.Count, grid);
            }
        }

        [Test]
        public void Close_SavesUserAndUrlButNotThePassword()
        {
            using (var app = new App(login: false))
            {
                app.Get<TextBox>("txtUsername").Text = "operator";
                app.Get<TextBox>("txtUrl").Text = app.Url;
                app.Get<TextBox>("txtPassword").Text = "secret-word";
                // Closing the form is where the user name and URL are expected to be written to
                // the settings.
                app.Form.Close();

                // The Settings class is reached by reflection through its static Default property.
                // Reload drops the values held in memory and reads the stored ones again, so the
                // new Form1 sees only what closing actually saved.
                var settings = (System.Configuration.ApplicationSettingsBase)typeof(Form1).Assembly
                    .GetType("HTTPWebCallApplication.Properties.Settings").GetProperty("Default").GetValue(null);
                settings.Reload();
                using (var again = new Form1())
                {
                    Assert.AreEqual("operator", ((TextBox)App.Field(again, "txtUsername")).Text);
                    Assert.AreEqual(app.Url, ((TextBox)App.Field(again, "txtUrl")).Text);
                    // The password box must come back empty, and the loop below checks that no
                    // stored setting holds the password text.
                    Assert.AreEqual("", ((TextBox)App.Field(again, "txtPassword")).Text);
                }
                foreach (System.Configuration.SettingsPropertyValue value in settings.PropertyValues)
                    Assert.AreNotEqual("secret-word", value.PropertyValue, value.Name);
            }
        }
    }
}
