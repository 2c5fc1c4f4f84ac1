/*
 * Queries a REST API through HTTPGETAsync, using the base URL and access token typed into the
 * form, and shows the JSON replies in grids and dialogs. Dynamic JToken access reads each reply.
 * GetDevices and GetSwitchTemplates turn response arrays into DataTables bound to grids, and the
 * switch-template table is also kept in the dt_switchtemplates field for a combo box.
 * GetProvisioningTemplate fetches one template's command text into the template_data field, opens
 * a modal Templates window, and calls RefreshData only after it closes. The two static helpers
 * return null or an empty string instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        // Getting Devices and displaying it in datagridview
        private async void GetDevices()
        {
            // Being async void, this method has no caller that could observe an exception, so the
            // catch only logs it and shows no message.
            try
            {
                string apisuffix = "api/devices";
                var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                txtResults.Text = result.result;
                txtResultCode.Text = result.code.ToString();
                // Each element of "response" must carry name, version, macAddress, ipAddress,
                // others.ChassisName and others.serialNumber[0].chassisSerialNumber; an empty
                // serialNumber array throws, and the grid keeps its previous data.
                dynamic JSONObject = JToken.Parse(result.result);
                var objresponse = JSONObject.response;
                // Sizing below uses column indexes, so this order matters: indexes 0 to 4 (Name
                // through Version) size to visible cells and 5 (IpAddress) takes the remaining
                // width.
                DataTable dt = new DataTable();
                dt.Columns.Add("Name");
                dt.Columns.Add("Type");
                dt.Columns.Add("MacAddress");
                dt.Columns.Add("SerialNumber");
                dt.Columns.Add("Version");
                dt.Columns.Add("IpAddress");
                foreach (var item in objresponse)
                {
                    dt.Rows.Add(new object[] { item.name, item.others.ChassisName, item.macAddress, item.others.serialNumber[0].chassisSerialNumber, item.version, item.ipAddress });
                }
                DGVDevices.DataSource = dt;
                DGVDevices.AutoResizeColumns();
                DGVDevices.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVDevices.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVDevices.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVDevices.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVDevices.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVDevices.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                DGVDevices.Sort(DGVDevices.Columns["Name"], ListSortDirection.Ascending);
                DGVDevices.Refresh();
            }
            catch(Exception ex)
            {
                log.Info("Error while getting devices. " + ex.Message);
                log.Error(ex.StackTrace);
            }
        }

        // Getting Provisioning Templates to display when templates are clicked in device data grid view.
        private async void GetProvisioningTemplate(string cellValue)
        {
            try
            {

                // An empty cell means the device has no template assigned, so no request is sent;
                // a null value would reach Uri.EscapeDataString, which throws and lands in the
                // catch.
                if (cellValue != "")
                {
                    // Escaping keeps a name with spaces or slashes as one path segment, for
                    // example "edge sw" becomes "edge%20sw".
                    string apisuffix = "api/provisioning/template/" + Uri.EscapeDataString(cellValue);
                    var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.response.data;
                    string templateoutput = objresponse.commandString;
                    // Line feeds become CRLF so that Windows text controls show the command lines
                    // separately.
                    template_data = templateoutput.Replace("\n", "\r\n");
                    Templates TemplateWindow = new Templates();
                    TemplateWindow.template_name = cellValue;
                    TemplateWindow.template_data = template_data;
                    TemplateWindow.url = txtUrl.Text;
                    TemplateWindow.token = txtAccessToken.Text;
                    // ShowDialog blocks until the Templates window closes, so RefreshData reloads
                    // data only after any work done there; the window gets the same URL and token
                    // as this form.
                    TemplateWindow.ShowDialog();
                    RefreshData();

                }
                else
                {
                    MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch(Exception ex)
            {
                log.Info("Error while getting provisioning templates. " + ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Convert JSON data to a DataTable.
        private static DataTable ConvertJsonToDataTable(string jsonData)
        {
            try
            {
                // Newtonsoft maps a JSON array of flat objects to rows; any parse or shape failure
                // returns null, so callers must check for null before use.
                DataTable dt = JsonConvert.DeserializeObject<DataTable>(jsonData);
                return dt;
            }catch(Exception)
            {
                return null;
            }
        }

        // Get AccessToken from API response.
        public static string JSONAccessToken(string json)
        {
            try
            {
                // Only a top-level "accessToken" property is read; input that is not valid JSON
                // returns an empty string.
                dynamic JSONObject = JToken.Parse(json);
                string accessToken = JSONObject.accessToken;
                return accessToken;
            }
            catch (Exception)
            {
                return "";
            }
        }

        // Get Switchtemplates from API and assign it the datagridview and combobox.
        private async void GetSwitchTemplates()
        {
            try
            {
                string apisuffix = "api/provisioning/template";
                var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                txtResults.Text = result.result;
                dynamic JSONObject = JToken.Parse(result.result);
                // Template records sit under response.data, one level deeper than the device list.
                var objresponse = JSONObject.response.data;
                // A new table replaces the field each call; the grid and the combo box are both
                // bound to this same instance, so they list the same templates.
                dt_switchtemplates = new DataTable();
                dt_switchtemplates.Columns.Add("Name");
                dt_switchtemplates.Columns.Add("commandString");

                foreach (var item in objresponse)
                {
                    dt_switchtemplates.Rows.Add(new object[] { item.name, item.commandString });
                }
                DGVSwitchTemplates.DataSource = dt_switchtemplates;
                DGVSwitchTemplates.AutoResizeColumns();
                DGVSwitchTemplates.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVSwitchTemplates.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                DGVSwitchTemplates.Sort(DGVSwitchTemplates.Columns["Name"], ListSortDirection.Ascending);
                DGVSwitchTemplates.Refresh();
                // The combo box shows the Name column of each template row.
                CBvaluemappingswitchtemplate.DataSource = dt_switchtemplates;
                CBvaluemappingswitchtemplate.DisplayMember = "Name";
            }
            catch(Exception ex)
            {
                log.Info("Error while getting switch templates. " + ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        // Open webbrowser to configure and delete switchtemplates.
        private void OpenWebBrowser(string urlsuffix)
        {
            // The window gets the form's credentials instead of the token; unlike the template
            // dialog, nothing is refreshed after it closes.
            webbrowser WebBrowserWindow = new webbrowser();
            WebBrowserWindow.url = txtUrl.Text;
            WebBrowserWindow.urlsuffix = urlsuffix;
            WebBrowserWindow.username = txtUsername.Text;
            WebBrowserWindow.password = txtPassword.Text;
            WebBrowserWindow.ShowDialog();
        }
    }
}
