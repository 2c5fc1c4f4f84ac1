/*
 * Fetches provisioning rules with an HTTP GET using the URL and access token typed into the form,
 * shows the raw response, then turns each element of response.data into a row of a six-column
 * table bound to the provisioning grid. The table is kept in the form field dt_provisioningrules
 * and replaced on each call. Any failure in the request, parsing or grid setup is logged and shown
 * in a message box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Being async void, callers cannot await it, so all work sits inside the try and errors
        /// end in the catch.
        /// </summary>
        private async void ProvisioningRules()
        {
            try
            {
                string apisuffix = "api/provisioning/template/rule";
                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                // The raw text is shown before parsing, so the user still sees the response if
                // parsing fails.
                txtResults.Text = result.result;

                dynamic JSONObject = JToken.Parse(result.result);
                var objresponse = JSONObject.response.data;
                ////Fill Datagrid
                dt_provisioningrules = new DataTable();
                dt_provisioningrules.Columns.Add("Instance ID");
                dt_provisioningrules.Columns.Add("Serial Number");
                dt_provisioningrules.Columns.Add("Provisioning State");
                dt_provisioningrules.Columns.Add("Provisioning Template");
                dt_provisioningrules.Columns.Add("Value Mapping");
                dt_provisioningrules.Columns.Add("Mgt User Template");
                foreach (var item in objresponse)
                {
                    // Values go in the same order as the columns above, e.g. serialOrMac fills
                    // Serial Number.
                    dt_provisioningrules.Rows.Add(new object[] { item.instanceid, item.serialOrMac, item.status, item.provisioningTemplate, item.valueMapping, item.mgmtUsersTemplate });
                }
                DGVProvisioning.DataSource = dt_provisioningrules;

                DGVProvisioning.AutoResizeColumns();

                //Make Column Invisible
                DGVProvisioning.Columns[0].Visible = false;
                //Resize Columns
                DGVProvisioning.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVProvisioning.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVProvisioning.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                DGVProvisioning.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                // Value Mapping takes the remaining width; column 5 keeps the grid's default
                // sizing.
                DGVProvisioning.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                // Sorting looks the column up by its header text, so it must match the name added
                // above.
                DGVProvisioning.Sort(DGVProvisioning.Columns["Serial Number"], ListSortDirection.Ascending);
                DGVProvisioning.Refresh();
            }
            catch (Exception exp)
            {
                // The message is logged at Info level and the stack trace at Error level.
                log.Info("Error while getting provisioning rules. " + exp.Message);
                log.Error(exp.StackTrace);
                MessageBox.Show(exp.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
