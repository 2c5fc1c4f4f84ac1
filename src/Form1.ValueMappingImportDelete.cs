/*
 * Imports value mappings from a CSV file, deletes the mapping selected in the grid, opens a dialog
 * for a new mapping, and opens log files. Import and delete send the URL and access token from the
 * form's text boxes through HTTPPOSTAsync and HTTPDELETEAsync, awaited on the UI thread. The
 * import writes one result file under LogFolder that each run overwrites; the debug text box and
 * the open-last-log button read that same path. GetValueMappings runs after an import, after the
 * new-mapping dialog closes, and after a delete whose body reports statusCode 200 or 500.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        //value mapping
        private async void btnValueMappingImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "csv |*.csv";

            // A cancelled dialog returns before the result file is touched, so the previous run's
            // log stays.
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // This path is shared with the debug text box fill after the loop and with
            // btnValueMappingOpenLastLog_Click.
            string outputresultfile = LogFolder + "\\ValueMapping_last_import_result.txt";

            FileInfo fileinfo = new FileInfo(outputresultfile);
            // CreateDirectory makes any missing folders along the path and does nothing if the
            // folder already exists.
            if (!fileinfo.Exists)
            {
                Directory.CreateDirectory(fileinfo.Directory.FullName);
            }


            // WriteAllText replaces any earlier content, so the file holds only this run.
            File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
            File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");

            // Each line is split on every comma, and quotes get no special treatment.
            List<string> csv_lines = File.ReadAllLines(dlg.FileName).ToList();
            int maxlines = csv_lines.Count;
            VMprogressBar_Import.Value = 0;
            VMprogressBar_Import.Minimum = 0;
            // Math.Max keeps Maximum at 0 for an empty file.
            VMprogressBar_Import.Maximum = Math.Max(0, maxlines - 1);
            VMprogressBar_Import.Step = 1;

            // Filled only from the header row, with empty names dropped, and indexed by column
            // position for every later row.
            List<string> fields = new List<string>();
            int import_success = 0;
            int import_failure = 0;

            for (int i = 0; i < maxlines; i++)
            {
                List<string> line = csv_lines[i].Split(',').ToList();
                // A row of one column gets an empty template column, which names no template.
                if (line.Count < 2)
                    line.Add("");
                // A line with an empty first cell is skipped and counted neither as success nor
                // failure; if that is the header, fields stays empty and each data row sends "{}".
                if (line[0] != "")
                {
                    string httppayload = "{";

                    //first line has Attribute names in it 
                    if (i == 0)
                    {
                        foreach (string importfield in line)
                        {
                            if (importfield != "")
                            {
                                fields.Add(importfield);
                            }
                        }
                    }
                    else
                    {
                        if (line[0] != "")
                        {
                            // The last split element is never sent, so rows written with a
                            // trailing comma lose nothing. A value past the last header name has
                            // no key and is not sent. Names and values are quoted and escaped.
                            for (int l = 0; l < line.Count - 1 && l < fields.Count; l++)
                            {
                                // Columns 0 and 1 go at the top level, column 2 opens the nested
                                // valueMapping object, and later columns go inside it. Example:
                                // row "A,T1," splits into three parts, so only name and template
                                // are sent and the closing step adds one "}".
                                if (l <= 1)
                                {
                                    httppayload += JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                }
                                else if (l == 2)
                                {
                                    httppayload += "\"valueMapping\": { " + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                }
                                else
                                {
                                    httppayload += JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                }
                            }
                        }

                        // This strips the comma left after the last value, and closes the nested
                        // object only when a third column opened it. Example: header
                        // "name,template,key,val," and row "A,T1,k,v," give {"name": "A",
                        // "template": "T1", "valueMapping": { "key": "k", "val": "v"} }.
                        httppayload = httppayload.TrimEnd(',', ' ') + (Math.Min(line.Count - 1, fields.Count) > 2 ? "} }" : "}");


                        //test for valid provisioning template
                        bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);

                        // The template column must match a Name in dt_switchtemplates exactly,
                        // using case-sensitive string comparison.
                        if (provisioning_template_exists)
                        {

                            // Each POST is awaited before the next line is read, so rows go to the
                            // server one at a time in file order.
                            HTTPResults result = await HTTPPOSTAsync(this.txtUrl.Text, "api/provisioning/valuemapping", httppayload, this.txtAccessToken.Text);

                            // No answer, or a body without statusCode and response.translated,
                            // fails this row and the import goes on.
                            HTTPResultMessage result_message = HTTPResultMessage.Read(result);

                            // Only the exact status "SUCCESS" counts as a success; anything else,
                            // including an empty answer, counts as a failure.
                            if (result_message.status == "SUCCESS")
                            {
                                import_success++;
                            }
                            else
                            {
                                import_failure++;
                            }

                            // The log line starts with the template name from column 1, not the
                            // mapping name from column 0.
                            File.AppendAllText(outputresultfile, line[1] + ": " + result_message.status + ": " + result_message.response + "\r\n");
                            VMprogressBar_Import.PerformStep();
                        }
                        else
                        {
                            import_failure++;
                            // On this branch the logged flag is always False.
                            File.AppendAllText(outputresultfile, line[1] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists + "\r\n");
                        }
                    }

                }

                // Every line steps the bar, including the header and skipped lines; PerformStep
                // stops at Maximum, so the bar cannot overrun.
                VMprogressBar_Import.PerformStep();
            }

            File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");

            // The text box shows the whole result file, from the timestamp to the summary line.
            this.txtValueMappingsDebug.Text = File.ReadAllText(LogFolder + "\\ValueMapping_last_import_result.txt");

            MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


            GetValueMappings();

        }

        private async void btnValueMappingDelete_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no row to read a name from.
            if (this.DGVValueMapping.SelectedCells.Count == 0)
            {
                return;
            }

            //find selected value mapping
            int selectedrowindex = this.DGVValueMapping.SelectedCells[0].RowIndex;
            // The row is taken from the first selected cell, so selecting several rows deletes
            // only one mapping.
            DataGridViewRow selectedRow = this.DGVValueMapping.Rows[selectedrowindex];
            string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

            // Only a Yes answer sends the request.
            if (MessageBox.Show("Are you sure to delete the value mapping " + cellValue, "Delete Value Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //delete selected value mapping
                string apisuffix = "api/provisioning/valuemapping";
                // The DELETE body is a JSON array holding the one name, quoted and escaped.
                string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";

                HTTPResults result = await HTTPDELETEAsync(this.txtUrl.Text, apisuffix, bodypayload, this.txtAccessToken.Text);

                // The raw body and code are shown before parsing, so they stay visible even when
                // parsing fails.
                this.txtResults.Text = result.result;
                this.txtResultCode.Text = result.code.ToString();

                // No answer, or a body that is not the expected JSON, is reported as not deleted.
                try
                {
                    // Parse throws on a null or non-JSON body, and that lands in the catch below.
                    JObject jsonresult = JObject.Parse(result.result);
                    string httpstatuscode = jsonresult.Value<string>("statusCode");
                    string httpstatus = jsonresult.Value<string>("status");
                    JObject httpresponse = jsonresult.Value<JObject>("response");

                    // The branch follows the statusCode field inside the body, not the HTTP code.
                    // Any other value shows no message and does not refresh the grid.
                    if (httpstatuscode == "500")
                    {
                        // If response.message.code is absent, the indexing throws and the catch
                        // reports the failure instead.
                        MessageBox.Show("Something went wrong. \nResult: " + httpstatus + "\n\nMessage: " + httpresponse["message"]["code"], "Value Mapping not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GetValueMappings();
                    }
                    else if (httpstatuscode == "200")
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "\nValue Mapping is deleted!", "Value Mapping deleted", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        GetValueMappings();
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Error while deleting the value mapping. " + ex.Message);
                    // The transport error message is preferred, and the raw body is shown when
                    // that message is null.
                    MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + (result.errorMessage ?? result.result), "Value Mapping not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        private void btnValueMappingNew_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so the refresh below runs only after the dialog closes.
            valuemapping frmvaluemapping = new valuemapping();
            frmvaluemapping.switch_template_data = this.dt_switchtemplates;
            frmvaluemapping.url = this.txtUrl.Text;
            frmvaluemapping.token = this.txtAccessToken.Text;
            frmvaluemapping.ShowDialog();
            this.GetValueMappings();
        }

        private void btnValueMappingOpenLastLog_Click(object sender, EventArgs e)
        {
            // Before any import has run, this file may not exist.
            Process.Start(LogFolder + "\\ValueMapping_last_import_result.txt");
        }


        private void btnDebugOpenLogSPT_Click(object sender, EventArgs e)
        {
            Process.Start(LogFolder + "\\SPT.log");
        }

        private void btnDebugOpenLogFolder_Click(object sender, EventArgs e)
        {
            Process.Start(LogFolder);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components field stays null when the designer created no components, hence the
            // check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
