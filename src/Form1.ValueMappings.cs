using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        //VALUE MAPPING
        private async void GetValueMappings()
        {
            try
            {
                // Template name is escaped for the query; this call lists the value-mapping rule
                // identifiers for the template, each fetched separately below.
                string apisuffix = $"api/provisioning/template/valuemappings?templateName={Uri.EscapeDataString(CBvaluemappingswitchtemplate.Text)}";

                // HTTPGETAsync takes the base address, the path with its query and the access
                // token; its raw text is shown in txtResults before any parsing, so the answer
                // stays visible even if parsing fails.
                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);

                txtResults.Text = result.result;

                // Members are read through dynamic, so a missing data or response object surfaces
                // only as an exception in the catch below.
                dynamic JSONObject = JToken.Parse(result.result);

                dynamic objresponse = JSONObject.data.response;

                // A fresh table and cleared grid columns on each call keep columns from an earlier
                // template from mixing with this one.
                dt_valuemapping = new DataTable();
                DGVValueMapping.Columns.Clear();
                // An empty response array has no values, so the grid is left without columns and
                // only a message is shown.
                if (!objresponse.HasValues)
                {
                    MessageBox.Show($"No Value Mapping Attributes defined in the Switch Template.", "Attributes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Column lookups in a DataTable fall back to a case-insensitive match, so the
                    // "Name" and "TemplateName" cells set below land in these two columns.
                    dt_valuemapping.Columns.Add("name");
                    dt_valuemapping.Columns.Add("templateName");

                    foreach (dynamic item in objresponse)
                    {
                        // Each item's string form, escaped, becomes the path segment, one request per
                        // rule, awaited one after another.
                        string apisuffix1 = $"api/provisioning/valuemapping/" + Uri.EscapeDataString(item.ToString());

                        HTTPResults result1 = await HTTPGETAsync(txtUrl.Text, apisuffix1, txtAccessToken.Text);

                        txtResults.Text = result1.result;

                        dynamic JSONObject1 = JToken.Parse(result1.result);

                        dynamic objresponse1 = JSONObject1.data.response;

                        // An empty rule ends the whole loop, not just this item; rows already
                        // added are still bound to the grid after it.
                        if(!((JToken)objresponse1).HasValues)
                        {
                            MessageBox.Show($"Switch template \"{CBvaluemappingswitchtemplate.Text}\" has no Value Mapping Rules yet. Start creating a new Value Mapping.", "Value Mapping", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                        // Each attribute name of a rule becomes a column once across all rules:
                        // rule A with vlan and ip, then rule B with vlan and gw, give columns
                        // name, templateName, vlan, ip, gw.
                        foreach (dynamic columnitem in objresponse1.valueMapping)
                        {
                            bool alreadyExist = dt_valuemapping.Columns.Contains(columnitem.Name);

                            if (alreadyExist)
                                continue;

                            dt_valuemapping.Columns.Add(columnitem.Name);

                        }

                        DataRow myDataRow = dt_valuemapping.NewRow();
                        myDataRow["Name"] = objresponse1.name;
                        myDataRow["TemplateName"] = objresponse1.templateName;

                        // Columns for attributes a rule lacks stay DBNull in its row, e.g. gw for
                        // rule A above.
                        foreach (dynamic rowitem in objresponse1.valueMapping)
                        {
                            myDataRow[rowitem.Name] = rowitem.Value;
                        }

                        dt_valuemapping.Rows.Add(myDataRow);
                    }

                    // Binding happens once, after every rule is fetched, so the grid is not
                    // redrawn per request.
                    DGVValueMapping.DataSource = dt_valuemapping;

                    DGVValueMapping.Columns["name"].ReadOnly = true;
                    DGVValueMapping.Columns["name"].HeaderText = "Name";
                    DGVValueMapping.Columns["templateName"].ReadOnly = true;
                    DGVValueMapping.Columns["templateName"].HeaderText = "Switch Template";

                    DGVValueMapping.Sort(DGVValueMapping.Columns["name"], ListSortDirection.Ascending);
                    DGVValueMapping.AutoResizeColumns();
                    DGVValueMapping.Refresh();
                }
            }
            catch (Exception ex)
            {
                // No answer, or one without the expected objects, is reported instead of ending
                // the program.
                log.Info("Error while getting value mappings. " + ex.Message);
                // The stack trace goes to the log, while the full exception text is shown to the
                // user.
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
