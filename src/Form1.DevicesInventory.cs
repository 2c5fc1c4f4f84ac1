/*
 * Loads the device list from the server type chosen in the "omnivista" setting: a POST for
 * "ovcirrus4" or a GET for "ov2500". The JSON reply becomes a five-column DataTable kept in the
 * shared dt_devices field and bound to DGVDevices. Both branches build the same column names, so
 * the grid layout, hiding, sizing and sorting code is the same for either server. On any failure
 * the catch block clears the session, the access token, the four tabs, the grids and the shared
 * client's Authorization header, so the user must log in again.
 */
using System;
using log4net;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.ComponentModel;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Being async void, callers cannot await it or catch its exceptions; it updates controls
        /// directly after each await.
        /// </summary>
        private async void GetDevicesInventory()
        {
            toolStripStatusLabel.Text = "Getting devices inventory...";
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                var apisuffix = "api/inventory/license/devices";

                // Fixed JSON request body, sent as is for the license device list.
                var bodypayload = "{\"DeviceListForChoosingLicense\": {\"tenantId\": \"\",\"subscriptionType\": \"\"}}";
                HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload,  txtAccessToken.Text);
                try
                {
                    // Parsed as dynamic, so a reply without response.licensedList makes the
                    // foreach below fail and ends in the catch block.
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.response.licensedList;
                    // Empty devices inventory if any
                    dt_devices = new DataTable();
                    dt_devices.Columns.Add("modelName");
                    dt_devices.Columns.Add("serialNumber");
                    dt_devices.Columns.Add("deviceStatus");
                    dt_devices.Columns.Add("deviceCategory");
                    dt_devices.Columns.Add("currentSwVer");
                    foreach (var item in objresponse)
                    {
                        dt_devices.Rows.Add(
                            item.modelName,
                            item.serialNumber,
                            item.deviceStatus,
                            item.deviceCategory,
                            item.currentSwVer);
                    }
                    // The hidden helper column is added last, so the loop below can skip it with
                    // Count - 1.
                    DataColumn dcRowString = dt_devices.Columns.Add(
       "_RowString", typeof(string)
   );
                    // Each row gets all five data values joined with a tab after each one, e.g.
                    // "A\tB\tC\tD\tE\t".
                    foreach (DataRow dataRow in dt_devices.Rows)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < dt_devices.Columns.Count - 1; i++)
                        {
                            sb.Append(dataRow[i].ToString());
                            sb.Append('\t');
                        }

                        dataRow[dcRowString] = sb.ToString();
                    }

                    // show only specific columns
                    DGVDevices.DataSource = dt_devices;
                   DGVDevices.Columns["_RowString"].Visible = false;
                    DGVDevices.AutoResizeColumns();
                    DGVDevices.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    // Only the last column (software version) fills the remaining width; the
                    // others size to their visible cells.
                    DGVDevices.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // Sorting by name does not depend on the column position.
                    DGVDevices.Sort(DGVDevices.Columns["serialNumber"], ListSortDirection.Ascending);
                    DGVDevices.Refresh();
                    toolStripStatusLabel.Text = "Devices loaded";
                }
                catch (Exception e)
                {
                    log.Info("Error while getting devices. " + e.Message);
                    log.Error(e.StackTrace);
                    toolStripStatusLabel.Text = "Logged out";
                    // Clearing the token and disabling the tabs puts the form back into its
                    // logged-out state.
                    txtAccessToken.Text = "";
                    EnableTab(TPDevices, false);
                    EnableTab(TPProvisioning, false);
                    EnableTab(TPSwitchTemplates, false);
                    EnableTab(TPManagementUser, false);
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    // The shared HTTP client loses its Accept entries and Authorization header, so
                    // later requests go out without the old credentials.
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");

                    MessageBox.Show("Error while getting data. Please check the connectivity and parameters and try again.", "Error getting data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                // The ov2500 API returns devices with a different JSON shape, mapped below onto
                // the same five columns.
                var apisuffix = "api/devices?fieldSetName=discovery";

                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                try
                {
                    // Here the device array is "response" itself, not a nested list.
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.response;
                    // Empty devices inventory if any
                    dt_devices = new DataTable();
                    dt_devices.Columns.Add("modelName");
                    dt_devices.Columns.Add("serialNumber");
                    dt_devices.Columns.Add("deviceStatus");
                    dt_devices.Columns.Add("deviceCategory");
                    dt_devices.Columns.Add("currentSwVer");
                    foreach (var item in objresponse)
                    {
                        // Values come from differently named fields: status, licenseType and
                        // version fill deviceStatus, deviceCategory and currentSwVer. Only the
                        // first serialNumber entry's chassisSerialNumber is used. A device without
                        // that entry throws and logs the user out through the catch block.
                        dt_devices.Rows.Add(
                            item.others.ChassisName,
                            item.others.serialNumber[0].chassisSerialNumber,
                            item.status,
                            item.licenseType,
                            item.version);
                    }
                    // Same hidden tab-joined row text as the ovcirrus4 branch.
                    DataColumn dcRowString = dt_devices.Columns.Add(
       "_RowString", typeof(string)
   );
                    foreach (DataRow dataRow in dt_devices.Rows)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < dt_devices.Columns.Count - 1; i++)
                        {
                            sb.Append(dataRow[i].ToString());
                            sb.Append('\t');
                        }

                        dataRow[dcRowString] = sb.ToString();
                    }

                    // show only specific columns
                    DGVDevices.DataSource = dt_devices;
                    DGVDevices.Columns["_RowString"].Visible = false;
                    DGVDevices.AutoResizeColumns();
                    DGVDevices.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVDevices.Sort(DGVDevices.Columns["serialNumber"], ListSortDirection.Ascending);
                    DGVDevices.Refresh();
                    toolStripStatusLabel.Text = "Devices loaded";
                }
                catch (Exception e)
                {
                    // Same reset as the ovcirrus4 branch; only the message text differs.
                    log.Info("Error while getting devices. " + e.Message);
                    log.Error(e.StackTrace);
                    toolStripStatusLabel.Text = "Logged out";
                    txtAccessToken.Text = "";
                    EnableTab(TPDevices, false);
                    EnableTab(TPProvisioning, false);
                    EnableTab(TPSwitchTemplates, false);
                    EnableTab(TPManagementUser, false);
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");

                    MessageBox.Show("Error while getting data. See logs for more information.", "Error getting data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Any other setting value sends no request and leaves the grid and dt_devices
                // unchanged.
                MessageBox.Show("There are no devices found or loaded. Please check the settings.", "Devices", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
