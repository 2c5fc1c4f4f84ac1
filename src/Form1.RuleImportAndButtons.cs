/*
 * Handles the button and filter events of the main window's provisioning, device and
 * management-user tabs. The CSV import reads a rules file, checks each row's template names
 * against the loaded switch-template and management-user tables, posts each valid rule to the
 * provisioning API and writes one result line per row to a file under LogFolder; the open-log
 * button then opens that same file. The other handlers take the name or serial of the selected
 * grid row, call the API or open a dialog with the current URL and token, and refresh the data
 * when done. Logout clears the token, disables the tabs and unbinds the grids, but only after an
 * HTTP 200.
 */
using HTTPWebCallApplication.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using log4net;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rows are handled one at a time and each POST is awaited before the next row starts, so
        /// the result file lists rules in CSV order.
        /// </summary>
        private async void btnImportRules_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "csv |*.csv";

            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            // The result file is rewritten by the WriteAllText below at every import, so it only
            // holds the most recent run; its folder is created first when the file is missing.
            string outputresultfile = LogFolder + "\\ProvisioningRules_last_import_result.txt";
            FileInfo fileinfo = new FileInfo(outputresultfile);
            if (!fileinfo.Exists)
            {
                Directory.CreateDirectory(fileinfo.Directory.FullName);
            }

            File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
            File.AppendAllText(outputresultfile, "Import file: " + dialog.FileName + "\r\n");

            // Skip(1) drops the header line. A file with only a header gives zero rows: the loop
            // does not run, but the footer is still written as "Success: 0 | Failure: 0".
            var csv_lines = File.ReadAllLines(dialog.FileName).Skip(1).ToList();
            var maxlines = csv_lines.Count;

            progressBar_Import.Value = 0;
            progressBar_Import.Minimum = 0;
            // With N data lines the bar runs from 0 to N-1, so 5 lines give a maximum of 4 and the
            // fifth step clamps at the top; a header-only file keeps the maximum at 0.
            progressBar_Import.Maximum = Math.Max(0, maxlines - 1);
            progressBar_Import.Step = 1;

            // Indexed by CSV data row, so entry i belongs to line i; blank-serial rows and rows
            // that fail the template check leave their entry null.
            XMLProvisioningRules[] rules = new XMLProvisioningRules[maxlines];
            int import_success = 0;
            int import_failure = 0;

            for (int i = 0; i < maxlines; i++)
            {
                // Columns are split on every comma with no quoting, so a field containing a comma
                // shifts the later columns; column 0 is serial or MAC, 2 the provisioning
                // template, 3 the value mapping, 4 the management user template. A shorter row
                // gets empty columns, which name no template.
                var line = csv_lines[i].Split(',').ToList();
                // Padding to five columns lets the indexes up to 4 below be read without a range
                // check.
                while (line.Count < 5)
                    line.Add("");
                // A row with an empty first column is skipped and counts as neither success nor
                // failure, but it still advances the progress bar.
                if (line[0] != "")
                {
                    // check if the provisioning template and management user template exist, if not skip this rule import
                    bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[2]);
                    // Select() with no filter returns every row, and the names must match exactly,
                    // case included; an empty column 4 only matches a template whose name is
                    // empty.
                    bool management_user_exists = dt_managementuser.Select().ToList().Exists(row => row["Name"].ToString() == line[4]);

                    if (provisioning_template_exists && management_user_exists)
                    {
                        // import this new rule
                        rules[i] = new XMLProvisioningRules();
                        // SetInfo takes columns 0, 1, 3 and 4 while the payload sends 0, 2, 3 and
                        // 4, so column 1 only reaches the local rule object.
                        rules[i].SetInfo(line[0], line[1], line[3], line[4]);
                        // JsonConvert.ToString quotes and escapes each CSV field, so a quote or
                        // backslash stays part of the value; writeMemory is sent as the string
                        // "true".
                        string httppayload = "{\"serialOrMac\": "
                            + JsonConvert.ToString(line[0]) + ",\"provisioningTemplate\": "
                            + JsonConvert.ToString(line[2]) + ",\"valueMapping\": "
                            + JsonConvert.ToString(line[3]) + ",\"mgmtUsersTemplate\": "
                            + JsonConvert.ToString(line[4]) + ",\"writeMemory\": \"true\"" + "}";

                        HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, "api/provisioning/template/rule", httppayload, txtAccessToken.Text);

                        // No answer, or a body without statusCode and response.translated, fails
                        // this rule and the import goes on.
                        HTTPResultMessage result_message = HTTPResultMessage.Read(result);

                        // Only the exact status "SUCCESS" counts as a success; any other status,
                        // including one from a failed read, counts as a failure.
                        if (result_message.status == "SUCCESS")
                        {
                            import_success++;
                        }
                            
                        else
                            import_failure++;

                        // Each rule that was sent produces one line of the form "serial: status:
                        // response".
                        File.AppendAllText(outputresultfile, line[0] + ": " + result_message.status + ": " + result_message.response + "\r\n");
                    }
                    else
                    {
                        import_failure++;
                        // Records the two lookup results as True/False, so the log shows which
                        // template name was not found.
                        File.AppendAllText(outputresultfile, line[0] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists + "; Management User Template : " + management_user_exists + "\r\n");
                    }
                }
                // Runs for every data row, including skipped ones, so the bar reaches its end once
                // the loop finishes.
                progressBar_Import.PerformStep();
            }

            // write final count to end of the file
            File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");

            // Reads back the whole file, so the debug box shows exactly what the log file holds,
            // header and footer included.
            txtProvisioningRulesDebug.Text = File.ReadAllText(LogFolder + "\\ProvisioningRules_last_import_result.txt");

            MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Runs only after the message box is closed.
            ProvisioningRules();
        }

        private void btnDeviceCreateProvRule_Click(object sender, EventArgs e)
        {
            // Only the row of the first selected cell is used, even when cells in several rows are
            // selected.
            if (DGVDevices.SelectedCells.Count > 0)
            {
                int selectedrowindex = DGVDevices.SelectedCells[0].RowIndex;
                DataGridViewRow selectedRow = DGVDevices.Rows[selectedrowindex];
                // Convert.ToString gives an empty string for a null or DBNull cell, so the dialog
                // can receive an empty serial.
                string cellValue = Convert.ToString(selectedRow.Cells["serialNumber"].Value);

                device createrule = new device();
                createrule.url = txtUrl.Text;
                createrule.token = txtAccessToken.Text;
                createrule.serialnr_data = cellValue;
                createrule.mgtusertemplate_datatable = dt_managementuser;
                createrule.switchtemplates_data = dt_switchtemplates;
                // ShowDialog blocks until the dialog closes, and RefreshData then runs however it
                // was closed.
                createrule.ShowDialog();
                RefreshData();
            }
            else
            {
                MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs on every keystroke. For example, O'Neil becomes LIKE '%O''Neil%' and 50% becomes
        /// LIKE '%50[%]%'.
        /// </summary>
        private void txtFilterDevices_TextChanged(object sender, EventArgs e)
        {
            // Single quotes are doubled so the text stays inside the RowFilter string literal, and
            // the LIKE wildcards and brackets are bracketed so they match themselves; filtering
            // runs against the combined _RowString column.
            dt_devices.DefaultView.RowFilter = string.Format("[_RowString] LIKE '%{0}%'", System.Text.RegularExpressions.Regex.Replace(txtFilterDevices.Text.Replace("'", "''"), @"[\[\]*%]", "[$0]"));
        }

        private void btnManagementUserRefresh_Click(object sender, EventArgs e)
        {
            GetManagementUsers();
        }

        private async void btnDeleteManagementUser_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing, and no message is shown.
            if (DGVManagementUser.SelectedCells.Count == 0)
            {
                return;
            }

            int selectedrowindex = DGVManagementUser.SelectedCells[0].RowIndex;
            DataGridViewRow selectedRow = DGVManagementUser.Rows[selectedrowindex];
            string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

            // The DELETE is sent only after the user answers Yes; a No leaves the list untouched.
            if (MessageBox.Show("Are you sure to delete the template " + cellValue, "Delete Management User Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string apisuffix = "api/provisioning/mgmtuserstemplate";
                string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";  //JsonConvert.ToString quotes and escapes cellValue, so this makes it the array of names that the api expects.
                HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                // debug fields
                txtResults.Text = result.result;
                txtResultCode.Text = result.code.ToString();

                // Only HTTP 200 counts as deleted. Both branches reload the templates so the grid
                // matches the server after either outcome.
                if (result.code == HttpStatusCode.OK)
                {
                    MessageBox.Show("Result code: " + result.code.ToString() + "Management User Template is deleted!", "Template deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    GetManagementUsers();
                }
                else
                {
                    MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Template not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GetManagementUsers();
                }


            }
        }

        private void btnOpenImportLog_Click(object sender, EventArgs e)
        {
            // Process.Start opens the text file with the program associated with its file type.
            Process.Start(LogFolder + "\\ProvisioningRules_last_import_result.txt");
        }

        private void btnOpenWebProvisioning_Click(object sender, EventArgs e)
        {
            // Each OpenWebBrowser button passes only the fragment route of the page to open.
            OpenWebBrowser("#/preProvisioning/rules");
        }

        private void btnOpenOmniVistaDevices_Click(object sender, EventArgs e)
        {
            OpenWebBrowser("#/inventory/device-catalog");
        }

        private void btnOpenOmniVistaMain_Click(object sender, EventArgs e)
        {
            OpenWebBrowser("#/dashboard");
        }

        /// <summary>
        /// Loads one template by name and opens the edit dialog with its data. A parse or network
        /// exception is caught here, logged and shown, because callers do not await this async void
        /// method.
        /// </summary>
        private async void GetManagementUserTemplate(string cellValue)
        {
            try
            {
                // get all management user template properties 
                if (cellValue != "")
                {
                    // The template name is escaped, so it stays one segment of the URL path.
                    string apisuffix = "api/provisioning/mgmtuserstemplate/" + Uri.EscapeDataString(cellValue);
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    // A body that is not JSON makes JToken.Parse throw, which lands in the catch
                    // below.
                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.response.data;

                    managementuser ManagementUserWindow = new managementuser();
                    // The dialog gets the response.data object of the GET result as its starting
                    // data.
                    ManagementUserWindow.mgtusertemplate_data = objresponse;
                    ManagementUserWindow.url = txtUrl.Text;
                    ManagementUserWindow.token = txtAccessToken.Text;
                    ManagementUserWindow.ShowDialog();
                    RefreshData();

                }
                else
                {
                    MessageBox.Show("No Management User Template is selected.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The message is logged at Info and the stack trace at Error, while the user sees
                // the full exception text.
                log.Info("Error while getting management user template. " + ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnManagementUserEdit_Click(object sender, EventArgs e)
        {
            if (DGVManagementUser.SelectedCells.Count == 0)
            {
                return;
            }

            int selectedrowindex = DGVManagementUser.SelectedCells[0].RowIndex;
            DataGridViewRow selectedRow = DGVManagementUser.Rows[selectedrowindex];
            string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

            // The call is not awaited, so this handler returns before the GET finishes. An empty
            // name reaches the "No Management User Template is selected" message.
            GetManagementUserTemplate(cellValue);
        }

        private void btnManagementUserNew_Click(object sender, EventArgs e)
        {
            // The same dialog as the edit path, but without mgtusertemplate_data.
            managementuser ManagementUserWindow = new managementuser();
            ManagementUserWindow.url = txtUrl.Text;
            ManagementUserWindow.token = txtAccessToken.Text;
            ManagementUserWindow.ShowDialog();
            RefreshData();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            AboutBox1 aboutBox1 = new AboutBox1();
            // Show is not modal, so repeated clicks open several About windows.
            aboutBox1.Show();
        }

        private async void btnLogout_Click(object sender, EventArgs e)
        {
            log.Info("LOGOUT!");
            // Make a logout
            toolStripStatusLabel.Text = "Logging out...";
            // The query parameter closeOvApps=true is sent together with the logout call.
            string apisuffix = "api/logout?closeOvApps=true";
            HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);

            // debug fields
            txtResults.Text = result.result;
            txtResultCode.Text = result.code.ToString();

            // Only HTTP 200 counts as a successful logout.
            if (result.code == HttpStatusCode.OK)
            {
                toolStripStatusLabel.Text = "Logged out";
                // The token box is cleared only on success; after a failure the old token stays.
                txtAccessToken.Text = "";

                EnableTab(TPDevices, false);
                EnableTab(TPProvisioning, false);
                EnableTab(TPSwitchTemplates, false);
                EnableTab(TPManagementUser, false);
                EnableTab(TPValueMappings, false);

                // The token is removed from the default headers of the shared client, so later
                // requests carry no Authorization header. Remove simply returns false when the
                // header is absent.
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Remove("Authorization");

                DGVDevices.DataSource = null;
                DGVManagementUser.DataSource = null;
                DGVProvisioning.DataSource = null;
                DGVSwitchTemplates.DataSource = null;
            }
            else
            {
                // On failure the tabs, grids and token stay as they were, and only the status code
                // is shown.
                toolStripStatusLabel.Text = "Error: " + result.code.ToString();
            }
        }

        private void RBovcirrus4_CheckedChanged(object sender, EventArgs e)
        {
            if (RBovcirrus4.Checked)
            {
                log.Info("OVCirrus 4 checked");

                // Only the in-memory setting changes; nothing in this handler calls Save.
                Properties.Settings.Default.omnivista = "ovcirrus4";
            }
            else
            {
                // Unchecking only writes a log line; the value is changed by whichever button
                // becomes checked.
                log.Info("OVCirrus 4 unchecked");
            }
        }

        private void RBov2500_CheckedChanged(object sender, EventArgs e)
        {
            if (RBov2500.Checked)
            {
                log.Info("OV2500 checked");

                // Same as the OVCirrus 4 handler: only the in-memory setting is set, and this
                // handler does not save it.
                Properties.Settings.Default.omnivista = "ov2500";
            }
            else
            {
                // As for OVCirrus 4, unchecking only logs and leaves the setting unchanged.
                log.Info("OV2500 unchecked");
            }
        }
    }
}
