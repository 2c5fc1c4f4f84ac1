/*
 * Main window of a desktop client that signs in to a REST server and shows provisioning rules,
 * switch templates, device inventory and management users in tabbed grids, with dialogs to edit
 * them. The constructor restores the saved username, URL and server type and keeps the data tabs
 * disabled. The login handler posts the credentials, keeps the returned token in a hidden text
 * box, loads each data set and then enables the tabs. Later calls read the URL from txtUrl and the
 * token from txtAccessToken and go through four static helpers (POST, GET, DELETE, PUT). These
 * share one static HTTP client, set its default headers on each call and wrap the response in an
 * HTTPResults. Handlers that change server data reload afterwards, either through RefreshData,
 * which runs the four loaders in turn, or through GetSwitchTemplates alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using log4net;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Text.RegularExpressions;


namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Designer-created controls; InitializeComponent builds them, so none of them can be used
        /// in the constructor before that call.
        /// </summary>
        private Button btnLogin;
        private TextBox txtResults;
        private TextBox txtAccessToken;
        private Button btnGetDevices;
        private TextBox txtUrl;
        private Label label1;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Button btnGetProvisioningRules;
        private Label label6;
        private TextBox txtResultCode;
        private Button btnSwitchTemplates;
        private Button btnOpenTemplate;
        private Button btnDeleteTemplate;
        private Button btnEditDevice;
        private Button btnRefresh;
        private Button btnOpenOmniVistaMain;
        private TabControl tabControl1;
        private TabPage TPSettings;
        private TabPage TPDevices;
        private SplitContainer splitContainerDevices;
        private DataGridView DGVDevices;
        private TabPage TPProvisioning;
        private TabPage TPSwitchTemplates;
        private TabPage TPDebug;
        private SplitContainer splitContainerProvisioning;
        private DataGridView DGVProvisioning;
        private SplitContainer splitContainerTemplates;
        private DataGridView DGVSwitchTemplates;
        private Button btnSTOpenTemplate;
        private CheckBox chbDebug;
        private PictureBox pictureBox1;
        private TextBox textBox1;
        private SplitContainer splitContainerSwitchTemplates2;
        private TextBox txtSwitchTemplates;
        private Button btnProvisioningExport;
        private Button btnImportRules;
        private ProgressBar progressBar_Import;
        private Button btnDeviceCreateProvRule;
        private TextBox txtTenantID;
        private Label label7;
        private TextBox txtFilterDevices;
        private Label label8;
        private TabPage TPManagementUser;
        private SplitContainer splitContainerManagementUser;
        private Button btnManagementUserRefresh;
        private DataGridView DGVManagementUser;
        private Button btnOpenImportLog;
        private Button btnOpenWebProvisioning;
        private Button btnOpenOmniVistaDevices;
        private Button btnManagementUserEdit;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel;
        private Button btnAbout;
        private Button btnLogout;
        /// <summary>
        /// Only one of these two radio buttons is set at startup, chosen from the saved omnivista
        /// setting; if the setting matches neither value, both stay unchecked.
        /// </summary>
        private RadioButton RBov2500;
        private RadioButton RBovcirrus4;
        private Button btnNewDeviceRule;
        private Button btnManagementUserNew;
        private Button btnDeleteManagementUser;
        private TabPage TPValueMappings;
        private Button btnValueMappingsRefresh;
        private DataGridView DGVValueMapping;
        private TextBox txtValueMappingsDebug;
        private ComboBox CBvaluemappingswitchtemplate;
        private Button btnValueMappingSave;
        private Button btnValueMappingExport;
        private Button btnValueMappingImport;
        private ProgressBar VMprogressBar_Import;
        private Button btnValueMappingDelete;
        private SplitContainer splitContainerValueMapping;
        private SplitContainer splitContainerValueMappingData;
        private Label label9;
        private Button btnValueMappingNew;
        private Button btnValueMappingOpenLastLog;
        private SplitContainer splitContainerProvisioningData;
        private TextBox txtProvisioningRulesDebug;
        private SplitContainer splitContainerDebug;
        private Label lblDebugLog;
        private Button btnDebugOpenLogFolder;
        private Button btnDebugOpenLogSPT;

        /// <summary>
        /// Handed by reference to the device dialog as its list of switch templates, so the dialog
        /// reads whatever table the last load stored here.
        /// </summary>
        public DataTable dt_switchtemplates { get; set; }
        /// <summary>
        /// Given to the device dialog as its management user lookup; it stays null until a loader
        /// assigns it.
        /// </summary>
        public DataTable dt_managementuser { get; set; }
        public DataTable dt_provisioningrules { get; set; }
        /// <summary>
        /// Static, so the value is shared by every Form1 instance rather than held per window.
        /// </summary>
        public static string template_data { get; set; }
        public static string template_name { get; set; }

        /// <summary>
        /// Unlike the other tables, this one is created at construction, so code reading it before
        /// the first inventory load gets an empty table instead of null.
        /// </summary>
        public DataTable dt_devices = new DataTable();
        public DataTable dt_valuemapping { get; set; }

        /// <summary>
        /// Application.UserAppDataPath ends in a version-specific folder; taking its parent gives a
        /// folder that stays the same across application versions.
        /// </summary>
        public string LogFolder = Directory.GetParent(Application.UserAppDataPath).ToString();

        private IContainer components = null;

        public Form1()
        {
            
            // Must run first, because every control used below is created inside it.
            InitializeComponent();
            log.Info("Application started");
            // Enable or Disable tabs im designer
            EnableTab(TPValueMappings, false);
            // The debug tab is removed from the tab control rather than disabled, so it is not
            // shown at all unless code adds it back.
            tabControl1.TabPages.Remove(TPDebug);
            // Results gone
            label4.Visible = false;
            label7.Visible = false;
            // The token and tenant boxes are only hidden; their Text still holds the values that
            // later API calls read.
            txtAccessToken.Visible = false;
            txtTenantID.Visible = false;
            // Enable and Disable tabs
            EnableTab(TPDevices, false);
            EnableTab(TPProvisioning, false);
            EnableTab(TPSwitchTemplates, false);
            EnableTab(TPManagementUser, false);
            EnableTab(TPValueMappings, false);

            toolStripStatusLabel.Text = "Not Connected";

            // Establish the version labels of the info SPT txt file on form
            textBox1.Text = File.ReadAllText(@"SPTinfo.txt");

            // load value username and url from user settings
            txtUsername.Text = Properties.Settings.Default.username;
            // Restores the last server URL saved by Form1_FormClosing, so the user can sign in
            // again without retyping it.
            txtUrl.Text = Properties.Settings.Default.url;

            // is OV Cirrus or OV2500
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                RBovcirrus4.Checked = true;
            }

            // Both checks run; because each compares against a different literal, at most one
            // radio button ends up checked.
            if (Properties.Settings.Default.omnivista == "ov2500")
            {
                RBov2500.Checked = true;
            }

            // hide the second panel for value mapping data
            splitContainerValueMappingData.Panel2Collapsed = true;
            // Collapsing the panel and hiding it together keeps the value mapping debug area out
            // of view until something shows it.
            splitContainerValueMappingData.Panel2.Hide();

            // The provisioning rules debug panel starts hidden in the same way.
            splitContainerProvisioningData.Panel2Collapsed = true;
            splitContainerProvisioningData.Panel2.Hide();

        }

        /// <summary>
        /// Saves only the username and URL; the password is never written to settings, and the
        /// server type setting is not updated here.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.username = txtUsername.Text;
            Properties.Settings.Default.url = txtUrl.Text;
            // Without Save the changed settings would live only in memory and be lost when the
            // process ends.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The URL is checked first, then the credentials are posted. Only an HTTP 200 answer leads
        /// on to loading data and unlocking the tabs; any other status shows an error box.
        /// </summary>
        private async void btnLogin_Click(object sender, EventArgs e)
        {

            // check if the url is valid
            bool isValid = validateURL();
            if (isValid)
            {
                log.Info("LOGIN STARTED!");
                toolStripStatusLabel.Text = "Logging in...";


                string apisuffix = "api/login";
                // JsonConvert.ToString turns each value into a quoted, escaped JSON string, so a
                // username such as a"b is sent as "a\"b" and cannot break the body.
                string bodypayload = "{\"userName\": " + JsonConvert.ToString(txtUsername.Text) + ", \"password\": " + JsonConvert.ToString(txtPassword.Text) + ", \"support\": false}";
                // On a first login txtAccessToken is empty, so HTTPPOSTAsync adds no Authorization
                // header; on a later login the stored token is passed along.
                HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                txtResults.Text = result.result;
                txtResultCode.Text = result.code.ToString();
                // The token box is overwritten with whatever JSONAccessToken returns for the
                // response body, and this happens before the status code is checked.
                txtAccessToken.Text = JSONAccessToken(result.result);

                // if login is succesfull then continue
                if (result.code == HttpStatusCode.OK)
                {
                    toolStripStatusLabel.Text = "Logged in. Getting data...";
                    // Each loader sits in its own try block, so an exception thrown by the call is
                    // discarded and the next loader still runs; the finally always moves the
                    // status text on.
                    try
                    {
                        toolStripStatusLabel.Text = "Provision Rules loading...";
                    // get the provisioning rules
                        ProvisioningRules();
                    }
                    catch
                    {

                    }
                    finally
                    {
                        toolStripStatusLabel.Text = "Provision Rules Finished";
                    }

                    try
                    {
                        toolStripStatusLabel.Text = "Switch Templates loading...";
                    // get all the switchtemplates
                        GetSwitchTemplates();
                    }
                    catch
                    {

                    }
                    finally
                    {
                        toolStripStatusLabel.Text = "Switch Templates Finished";
                    }

                    try
                    {
                        toolStripStatusLabel.Text = "Device Inventory loading...";
                    // get all the devices
                        GetDevicesInventory();
                    }
                    catch
                    {

                    }
                    finally
                    {
                        toolStripStatusLabel.Text = "Device Inventory Finished";
                    }

                    // get the management users data
                    GetManagementUsers();

                    // enable all the tabs which need login credentials
                    EnableTab(TPDevices, true);
                    EnableTab(TPProvisioning, true);
                    EnableTab(TPSwitchTemplates, true);
                    EnableTab(TPManagementUser, true);
                    EnableTab(TPValueMappings, true);
                }
                else
                {
                    MessageBox.Show("Login Error: " + result.code.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Runs after both the success and the failure branch, so the status bar always
                // ends at Ready once a login attempt with a valid URL finishes.
                toolStripStatusLabel.Text = "Ready";
            }
            else
            {
                // The URL must end in a slash, because API paths such as api/login are appended to
                // it directly.
                MessageBox.Show("The URL is invalid. Please check the url and try to login again. Format should be: http://url_or_ipaddress/ or https://url_or_ipaddress/.",
                                "Invalid URL", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        // Get the devices from omnivista 
        private void btnGetDevices_Click(object sender, EventArgs e)
        {
            // Reloads only the device inventory, without touching the other tabs.
            GetDevicesInventory();
        }



      
        private void btnGetProvisioningRules_Click(object sender, EventArgs e)
        {
            // Reloads only the provisioning rules grid.
            ProvisioningRules();
        }

        private void btnSwitchTemplates_Click(object sender, EventArgs e)
        {
            // Reloads only the switch templates grid.
            GetSwitchTemplates();
        }

        // Delete switch template from omnivista with rest api call
        // DVG SwichTemplates'
        private async void btnDeleteTemplate_Click(object sender, EventArgs e)
        { 
            // With nothing selected there is no row to read, so the handler returns before
            // indexing SelectedCells[0].
            if (DGVSwitchTemplates.SelectedCells.Count == 0)
            {
                return;
            }

            // current selected row from Datagridview and save rowindex to string
            int selectedrowindex = DGVSwitchTemplates.SelectedCells[0].RowIndex;

            // create new DataGridViewRow and get row which is selected and save into newly created DataGridViewRow
            DataGridViewRow selectedRow = DGVSwitchTemplates.Rows[selectedrowindex];
            // Find the value from column 2 into a new string named cellValue
            string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

            // The DELETE request is sent only when the user answers Yes; No leaves everything
            // unchanged.
            if (MessageBox.Show("Are you sure to delete the template " + cellValue, "Delete Switch Template",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string apisuffix = "api/provisioning/template/switch";
                // The endpoint takes a JSON array of template names. Here it holds exactly one
                // name, quoted and escaped.
                string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";
                // The current token is passed with the request; the server's answer is echoed into
                // the result boxes before it is checked.
                HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                txtResults.Text = result.result;
                txtResultCode.Text = result.code.ToString();
                
                // if statement if deleting switch template was succesfull
                if (result.code == System.Net.HttpStatusCode.OK)
                {
                    MessageBox.Show("Result code: " + result.code.ToString() + "\nSwitch Template is deleted!",
                                    "Template deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // refresh and get Switch Templates
                    GetSwitchTemplates();
                }
                else
                {
                    MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Template not deleted", 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // refresh and get Switch Templates
                    GetSwitchTemplates();
                }
            }

        }

        // click button to open a new window to see the switch template from the selected device

        private void btnOpenTemplate_Click(object sender, EventArgs e)
        {
            // current selected row from Datagridview and save rowindex to string
            if (DGVProvisioning.SelectedCells.Count > 0)
            {
                // Uses the first selected cell's row, as the other grid handlers do.
                int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;

                // create new DataGridViewRow and get row which is selected and save into newly created DataGridViewRow
                DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                // Find the value from column 2 into a new string named cellValue
                string cellValue = Convert.ToString(selectedRow.Cells["Provisioning Template"].Value);

                // The cell text is passed on as the template name; an empty cell gives an empty
                // string rather than null, because Convert.ToString maps a DBNull value to an
                // empty string.
                GetProvisioningTemplate(cellValue);
            }
            else
            {
                MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

        }

        /// <summary>
        /// Copies the selected rule's columns into the device dialog, waits for it to close and
        /// then reloads all data from the server.
        /// </summary>
        private void btnEditDevice_Click(object sender, EventArgs e)
        {
            // current selected row from Datagridview and save rowindex to string
            if (DGVProvisioning.SelectedCells.Count > 0)
            {
                // The row index comes from the first selected cell, so a selection spanning
                // several rows edits only that one rule.
                int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;

                // create new DataGridViewRow and get row which is selected and save into newly created DataGridViewRow
                DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                // Find the values of the columns of the selected row
                string instanceid_data = Convert.ToString(selectedRow.Cells["Instance ID"].Value);
                string serialnr_data = Convert.ToString(selectedRow.Cells["Serial Number"].Value);
                string mgtusertemplate_data = Convert.ToString(selectedRow.Cells["Mgt User Template"].Value);
                string provtemplate_data = Convert.ToString(selectedRow.Cells["Provisioning Template"].Value);
                string valuemapping_data = Convert.ToString(selectedRow.Cells["Value Mapping"].Value);

                // Properties are set before ShowDialog so the dialog has the server URL, token and
                // row values when it opens.
                device dvc = new device();
                dvc.url = txtUrl.Text;
                dvc.token = txtAccessToken.Text;
                dvc.instanceid_data = instanceid_data;
                dvc.serialnr_data = serialnr_data;
                dvc.mgtusertemplate_data = mgtusertemplate_data;
                // DataTable is a reference type, so the dialog gets the same table objects as this
                // form, not copies.
                dvc.mgtusertemplate_datatable = dt_managementuser;
                dvc.provtemplate_data = provtemplate_data;
                dvc.switchtemplates_data = dt_switchtemplates;
                dvc.valuemapping_data = valuemapping_data;
                // ShowDialog blocks until the dialog closes, so the refresh below runs only
                // afterwards, whatever the user did in the dialog.
                dvc.ShowDialog();

                RefreshData();


            }
            else
            {
                // The same message is shown when no row is selected, without opening the dialog.
                MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

        }

        /// <summary>
        /// Opens the same device dialog as the edit handler but sets no row values, so it has only
        /// the URL, token and the two lookup tables.
        /// </summary>
        private void btnNewDeviceRule_Click(object sender, EventArgs e)
        {
            device dvc = new device();
            dvc.url = txtUrl.Text;
            dvc.token = txtAccessToken.Text;
            dvc.mgtusertemplate_datatable = dt_managementuser;
            dvc.switchtemplates_data = dt_switchtemplates;
            dvc.ShowDialog();

            // Reloads everything once the dialog closes, so a newly created rule appears in the
            // grid.
            RefreshData();


        }


        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Runs all four loaders one after another.
            RefreshData();


        }


        // List of static functions to call HTTPS PUT, GET, POST and DELETE
        public static async Task<HTTPResults> HTTPPOSTAsync(string url, string suffix, string payload, string accesstoken)
        {
            // A new result object is made on each call; the fields are filled only when a response
            // arrives.
            var result = new HTTPResults();

            //List and set protocol methods to maximize security for accessing SPT
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            //Post
            client.DefaultRequestHeaders.Accept.Clear();

            // With an empty token no Authorization header is set here, but a header set by an
            // earlier call stays on the shared client and is still sent.
            if (accesstoken != "")
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            }

            // The body is sent as UTF-8 with content type application/json, whatever the payload
            // holds.
            System.Net.Http.StringContent apipayload = new System.Net.Http.StringContent(payload, Encoding.UTF8, "application/json");

            try
            {
                // The address is a plain join of url and suffix, which is why validateURL insists
                // that the base URL ends in a slash.
                using (System.Net.Http.HttpResponseMessage response = await client.PostAsync(new Uri(url + suffix), apipayload))
                using (System.Net.Http.HttpContent content = response.Content)
                {

                    // The body is read as text whatever the status code, so callers get the
                    // server's error text on a non-success answer too.
                    string resultString = await content.ReadAsStringAsync();

                    string reasonPhrase = response.ReasonPhrase;
                    var headers = response.Headers;
                    var code = response.StatusCode;


                    log.Info("HTTPPostRequest " + url + suffix + " status code: " + response.StatusCode);
                    // For the login path the body is replaced with a placeholder in the debug log,
                    // so the returned token is not written to the log file.
                    log.Debug("HTTPPostRequest Response: " + (suffix == "api/login" ? "[login response not logged]" : resultString)); 

                    result.result = resultString;
                    result.reasonPhrase = reasonPhrase;
                    result.headers = headers;
                    result.code = code;
                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPPostRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;

            }

            return result;
        }
        private static async Task<HTTPResults> HTTPGETAsync(string url, string suffix, string accesstoken)
        {
            // Unlike the POST and PUT helpers, this one sets the Authorization header even when
            // the token is empty.
            var result = new HTTPResults();

            //List and set protocol methods to maximize security for accessing SPT
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            //Get

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            // TryAddWithoutValidation is needed because Content-Type is a content header, and
            // adding it to the request headers with Add throws.
            client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");

            try
            {
                using (System.Net.Http.HttpResponseMessage response = await client.GetAsync(new Uri(url + suffix)))
                {
                    // If the response has no content object, an empty JSON body is put in its
                    // place so the read below returns an empty string instead of failing.
                    if (response.Content == null)
                    {
                        response.Content = new StringContent("");
                        response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    }

                    // Disposing the content here also covers the substitute created just above.
                    using (System.Net.Http.HttpContent content = response.Content)
                    {

                        // The text is read whatever the status code, and the GET response is
                        // logged in full at debug level.
                        string resultString = await content.ReadAsStringAsync();
                      
                        string reasonPhrase = response.ReasonPhrase;
                        var headers = response.Headers;
                        var code = response.StatusCode;

                        log.Info("HTTPGetRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                        log.Debug("HTTPGetRequest Response: " + resultString);

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPGetRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;

            }

            return result;
        }
        private static async Task<HTTPResults> HTTPDELETEAsync(string url, string suffix, string payload, string accesstoken)
        {
            // Each call returns a fresh result; on an exception only errorMessage is set.
            var result = new HTTPResults();

            //List and set protocol methods to maximize security for accessing SPT
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            client.DefaultRequestHeaders.Accept.Clear();
            // The token is applied on every call, overwriting any header an earlier call left on
            // the shared client.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);


            // The request is built by hand because HttpClient.DeleteAsync takes no body, while
            // this endpoint expects a JSON body.
            var request = new HttpRequestMessage()
            {
                Method = new HttpMethod("DELETE"),
                RequestUri = new Uri(url + suffix),
                Content = new StringContent(payload, Encoding.UTF8, "application/json")
            };


            try
            {
                // SendAsync sends the hand-built message with the client's default headers added.
                using (System.Net.Http.HttpResponseMessage response = await client.SendAsync(request))
                using (System.Net.Http.HttpContent content = response.Content)
                {

                    // The body is read as text whatever the status code.
                    string resultString = await content.ReadAsStringAsync();

                    string reasonPhrase = response.ReasonPhrase;
                    var headers = response.Headers;
                    var code = response.StatusCode;

                    log.Info("HTTPDeleteRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                    log.Debug("HTTPDeleteRequest Response: " + resultString);

                    result.result = resultString;
                    result.reasonPhrase = reasonPhrase;
                    result.headers = headers;
                    result.code = code;
                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPDeleteRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;

            }

            return result;
        }
        public static async Task<HTTPResults> HTTPPUTAsync(string url, string suffix, string payload, string accesstoken)
        {
            // Works like HTTPPOSTAsync, but sends the body with PUT.
            var result = new HTTPResults();

            //List and set protocol methods to maximize security for accessing SPT
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            client.DefaultRequestHeaders.Accept.Clear();

            // As in the POST helper, an empty token leaves any Authorization header from an
            // earlier call in place.
            if (accesstoken != "")
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            }

            // The payload goes out as UTF-8 JSON, whatever its contents.
            System.Net.Http.StringContent apipayload = new System.Net.Http.StringContent(payload, Encoding.UTF8, "application/json");

            try
            {

                // Base URL and suffix are joined directly, so the base must end in a slash.
                using (System.Net.Http.HttpResponseMessage response = await client.PutAsync(new Uri(url + suffix), apipayload))
                using (System.Net.Http.HttpContent content = response.Content)
                {

                    // The response text is kept whatever the status, so callers can show the
                    // server's error text.
                    string resultString = await content.ReadAsStringAsync();

                    string reasonPhrase = response.ReasonPhrase;
                    var headers = response.Headers;
                    var code = response.StatusCode;

                    log.Info("HTTPPutRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                    log.Debug("HTTPPutRequest Response: " + resultString);

                    result.result = resultString;
                    result.reasonPhrase = reasonPhrase;
                    result.headers = headers;
                    result.code = code;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and recorded in errorMessage rather than rethrown.
                log.Error("Error on HTTPPutRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;

            }
            return result;
        }

        // function for checking url

        private bool validateURL()
        {
            string pattern = @"^(https?|ftp)://[^\s/$.?#].[^\s]*/$";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            // Only the URL text box is checked; the other login fields are not validated here.
            return regex.IsMatch(txtUrl.Text);
        }

        // Refresh the values with get methods
        public void RefreshData()
        {
            // Refreh the ProvisioningRules
            ProvisioningRules();

            // Refresh the Switch Templates
            GetSwitchTemplates();

            // Refresh the Devices data
            GetDevicesInventory();

            // Refresh the management user
            GetManagementUsers();
        }



    }
}
