/*
 * Fills, exports and toggles parts of the main form. GetManagementUsers fetches JSON through
 * HTTPGETAsync using the URL and token text boxes, shows the raw reply, then builds a five-column
 * table that it binds to DGVManagementUser sorted by Name. The grid handlers read the first
 * selected row to open a template or show its command text, and the export handler writes
 * DGVProvisioning to a CSV file. The debug checkbox inserts or removes TPDebug, uses EnableTab to
 * walk every nested control, and shows or hides the token and tenant fields and the second panels
 * of two split containers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Being async void, nothing awaits this method, so failures in the request, the JSON parse
        /// or the dynamic member lookups all end in the catch below, which logs them and shows a
        /// message box.
        /// </summary>
        async private void GetManagementUsers()
        {
            try
            {
                String apisuffix = "api/provisioning/mgmtuserstemplate";
                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                // The raw reply is shown before parsing, so it stays visible even when the parse
                // or row building fails.
                txtResults.Text = result.result;
                // The body must be a JSON object holding data.response, and the loop below
                // iterates that value.
                dynamic JSONObject = JToken.Parse(result.result);
                var objresponse = JSONObject.data.response;

                // A fresh table is built on every call, so the grid is rebound rather than
                // appended to.
                dt_managementuser = new DataTable();
                this.dt_managementuser.Columns.Add("Name");
                this.dt_managementuser.Columns.Add("SNMP Username");
                this.dt_managementuser.Columns.Add("SNMP Credential Type");
                this.dt_managementuser.Columns.Add("FTP/CLI Username");
                this.dt_managementuser.Columns.Add("FTP/CLI Credential Type");


                // Each item needs snmpProfile and ftpCLIProfile objects, and a failing lookup
                // jumps to the catch before the grid is rebound, so the grid keeps its previous
                // source.
                foreach (var item in objresponse)
                {

                    //Name
                    //SNMP Username
                    //SNMP Credential Type
                    this.dt_managementuser.Rows.Add(item.name,
                                                    item.snmpProfile.username,
                                                    item.snmpProfile.credentialsType,
                                                    item.ftpCLIProfile.username,
                                                    item.ftpCLIProfile.credentialsType);
                }
                
                this.DGVManagementUser.DataSource = this.dt_managementuser;
                this.DGVManagementUser.AutoResizeColumns();
                // Index-based columns follow the Columns.Add order above: the first four size to
                // their displayed cells and the last fills the remaining width.
                DGVManagementUser.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVManagementUser.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVManagementUser.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVManagementUser.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVManagementUser.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // The sort looks up the bound column by the DataTable column name "Name".
                DGVManagementUser.Sort(DGVManagementUser.Columns["Name"], ListSortDirection.Ascending);
                DGVManagementUser.Refresh();

            }
            catch (Exception exp)
            {
                log.Info("Error while getting management user templates. " + exp.Message);
                log.Error(exp.StackTrace);
                MessageBox.Show(exp.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds one dictionary per grid row, keyed by column name with the raw cell values, but
        /// serializes only the first row's dictionary, and an empty grid makes lst[0] throw.
        /// </summary>
        public static string ConvertDataGridViewToJsonString(DataGridView dataGridView)
        {
            var lst = new List<Dictionary<string, object>>();
            foreach (DataGridViewRow dr in dataGridView.Rows)
            {
                var dict = new Dictionary<string, object>();
                foreach (DataGridViewCell cell in dr.Cells)
                {
                    // When two columns share a name, the later cell overwrites the earlier key.
                    dict[cell.OwningColumn.Name] = cell.Value;
                }
                lst.Add(dict);
            }
            return JsonConvert.SerializeObject(lst[0]);
        }

        /// <summary>
        /// EnableTab
        /// </summary>
        public static void EnableTab(TabPage page, bool enable)
        {
            // Only the page's child controls change state, not the TabPage itself.
            EnableControls(page.Controls, enable);
        }

        /// <summary>
        /// EnableControls
        /// </summary>
        private static void EnableControls(Control.ControlCollection ctls, bool enable)
        {
            foreach (Control ctl in ctls)
            {
                ctl.Enabled = enable;
                // Recursing into each control's children reaches controls inside panels and group
                // boxes, not just the top level.
                EnableControls(ctl.Controls, enable);
            }
        }

        private void btnSTOpenTemplate_Click(object sender, EventArgs e)
        {
            // With no selected cell there is no row to read, so the click does nothing.
            if (DGVSwitchTemplates.SelectedCells.Count == 0)
            {
                return;
            }

            // The value read is from the Name column and names the template to open.
            int selectedrow = DGVSwitchTemplates.SelectedCells[0].RowIndex;
            // When several cells are selected, the row of the first one in SelectedCells decides
            // which template opens.
            DataGridViewRow dataGridViewRow = DGVSwitchTemplates.Rows[selectedrow];
            string templateName = Convert.ToString(dataGridViewRow.Cells["Name"].Value);
            GetProvisioningTemplate(templateName);
        }

        private void chbDebug_CheckedChanged(object sender, EventArgs e)
        {
            if (chbDebug.Checked == true)
            {
                // The debug page is put back at index 6, which needs at least six pages already in
                // the control.
                this.tabControl1.TabPages.Insert(6, this.TPDebug);

                EnableTab(TPDebug, true);
                this.label4.Visible = true;
                this.label7.Visible = true;
                this.txtAccessToken.Visible = true;
                this.txtTenantID.Visible = true;
                this.splitContainerValueMappingData.Panel2Collapsed = false;
                this.splitContainerValueMappingData.Panel2.Show();
                this.splitContainerProvisioningData.Panel2Collapsed = false;
                this.splitContainerProvisioningData.Panel2.Show();
            }
            else
            {
                // The page is disabled before Remove takes it out of the collection.
                EnableTab(TPDebug, false);
                this.tabControl1.TabPages.Remove(this.TPDebug);
                this.label4.Visible = false;
                this.label7.Visible = false;
                this.txtAccessToken.Visible = false;
                this.txtTenantID.Visible = false;
                this.splitContainerValueMappingData.Panel2Collapsed = true;
                this.splitContainerValueMappingData.Panel2.Hide();
                this.splitContainerProvisioningData.Panel2Collapsed = true;
                this.splitContainerProvisioningData.Panel2.Hide();
            }
        }

        private void DGVSwitchTemplates_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row comes from the first selected cell, not from e.RowIndex.
            int selectedrow = DGVSwitchTemplates.SelectedCells[0].RowIndex;
            DataGridViewRow dataGridViewRow = DGVSwitchTemplates.Rows[selectedrow];
            string Command = Convert.ToString(dataGridViewRow.Cells["commandString"].Value);
            // Bare LF line breaks become CRLF so a multi-line TextBox shows them; text that
            // already has CRLF ends up with "\r\r\n".
            txtSwitchTemplates.Text = Command.Replace("\n", "\r\n");
        }

        private void btnProvisioningExport_Click(object sender, EventArgs e)
        {
            if (DGVProvisioning.Rows.Count > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "CSV (*.csv)|*.csv";
                sfd.FileName = "Output.csv";
                bool fileError = false;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // An existing file is deleted before writing, and if deletion raises an
                    // IOException, fileError skips the write.
                    if (File.Exists(sfd.FileName))
                    {
                        try
                        {
                            File.Delete(sfd.FileName);
                        }
                        catch (IOException ex)
                        {
                            fileError = true;
                            MessageBox.Show("It wasn't possible to write the data to the disk." + ex.Message);
                        }
                    }
                    if (!fileError)
                    {
                        try
                        {
                            int columnCount = DGVProvisioning.Columns.Count;
                            string columnNames = "";
                            // Slot 0 holds the header line and slot i holds grid row i - 1, so the
                            // array needs one more entry than there are rows.
                            string[] outputCsv = new string[DGVProvisioning.Rows.Count + 1];
                            // Column 0 is skipped in both header and data, and each field ends
                            // with a comma, so columns A, B, C give the header "B,C,"; values are
                            // written without quoting.
                            for (int i = 1; i < columnCount; i++)
                            {
                                columnNames += DGVProvisioning.Columns[i].HeaderText.ToString() + ",";
                            }
                            // The slot starts as null, and += on a null string yields just the
                            // header text.
                            outputCsv[0] += columnNames;

                            for (int i = 1; (i - 1) < DGVProvisioning.Rows.Count; i++)
                            {
                                for (int j = 1; j < columnCount; j++)
                                {
                                    // A cell whose Value is null throws here and lands in the
                                    // catch, so nothing is written, although any old file has
                                    // already been deleted.
                                    outputCsv[i] += DGVProvisioning.Rows[i - 1].Cells[j].Value.ToString() + ",";
                                }
                            }

                            // Encoding.UTF8 makes WriteAllLines put a byte order mark at the start
                            // of the file.
                            File.WriteAllLines(sfd.FileName, outputCsv, Encoding.UTF8);
                            MessageBox.Show("Data Exported Successfully !!!", "Info");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error :" + ex.Message);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("No Record To Export !!!", "Info");
            }
        }
    }
}
