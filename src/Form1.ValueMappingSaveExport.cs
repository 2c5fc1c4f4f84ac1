/*
 * Handlers for the value-mapping tab that work on the DGVValueMapping grid: refresh reloads it
 * through GetValueMappings, save sends each row to the server, and export writes the grid to a CSV
 * file. Save builds a JSON body from each row's cells and awaits HTTPPUTAsync with the URL and
 * access token text boxes, one row at a time. It reads the status from each reply and appends a
 * line per row to txtValueMappingsDebug. Failures are logged through log and counted.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private void btnValueMappingsRefresh_Click(object sender, EventArgs e)
        {
            GetValueMappings();
        }
        /// <summary>
        /// Being async void, exceptions that escape here are not seen by the caller, so every
        /// per-row failure is caught inside the loop and counted.
        /// </summary>
        private async void btnValueMappingSave_Click(object sender, EventArgs e)
        {
            string http_put_path = "api/provisioning/valuemapping";
            string httppayload = "";
            // Cleared first so the debug box shows only this save run.
            txtValueMappingsDebug.Text = "";

            //valuemappings
            int save_success = 0;
            int save_failure = 0;

            // Each PUT is awaited before the next row starts, so requests go out in grid order and
            // the debug lines follow that order.
            foreach (DataGridViewRow row in DGVValueMapping.Rows)
            {
                txtValueMappingsDebug.Text += "Save " + row.Cells[0].Value?.ToString() + ": ";
                httppayload = "{";

                // Column position decides placement: columns 0 and 1 go at the top level, and
                // column 2 and any later columns go into the nested valueMapping object.
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.ColumnIndex < 2)
                    {
                        //NAME and VALUE MAPPING
                        httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                    }
                    else if (cell.ColumnIndex == 2)
                    {
                        //OPEN BRACKET -> VALUE MAPPING: {
                        httppayload += "\"valueMapping\": { " + JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                    }
                    else
                    {
                        //Value mapping elements
                        httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                    }
                }

                //overwrite last comma with the one needed for JSON format
                // Cell text is escaped, so only the comma left after the last value is trimmed,
                // and the nested object is closed only when column 2 opened it. With columns
                // name, template and a single mapping column X it gives {"name": "a", "template":
                // "b", "valueMapping": { "X": "c"} }.
                httppayload = httppayload.TrimEnd(',', ' ') + (row.Cells.Count > 2 ? "} }" : "}");
                try
                {
                    // A reply that is not JSON makes JToken.Parse throw, which lands in the catch
                    // below and counts the row as a failure.
                    HTTPResults result = await HTTPPUTAsync(txtUrl.Text, http_put_path, httppayload, txtAccessToken.Text);
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.response;
                    dynamic objerror = JSONObject.errorResponse;

                    // On success the detail comes from response.status and
                    // response.messageTranslated.translated; otherwise it comes from
                    // errorResponse.errorKey and errorDescription.
                    if (JSONObject.status == "SUCCESS")
                    {
                        txtValueMappingsDebug.Text += "Result: " + objresponse.status + " - " + objresponse.messageTranslated.translated + "\r\n";
                        save_success++;
                    }
                    else
                    {
                        txtValueMappingsDebug.Text += "Result: " + objerror.errorKey + " - " + objerror.errorDescription + "\r\n";
                        save_failure++;
                    }
                }
                catch (Exception ex)
                {
                    //Terminated without ending properly
                    txtValueMappingsDebug.Text += "Result code: " + "FAIL - " + ex.Message + "\r\n";
                    // Logs the URL and the exact payload, so the row that failed can be rebuilt
                    // from the log.
                    log.Info("Error while saving valuemappings. " + ex.Message);
                    log.Error("HTTP REQUEST URL:" + txtUrl.Text + " - PAYLOAD: " + httppayload);
                    log.Error(ex.StackTrace);
                    save_failure++;
                }
            }

            // Success plus failure equals the number of grid rows visited, because each row adds
            // to exactly one counter.
            MessageBox.Show("Save completed. " + "\nSuccess: " + save_success + " | Failure: " + save_failure, "Save", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnValueMappingExport_Click(object sender, EventArgs e)
        {
            if (DGVValueMapping.Rows.Count > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "CSV (*.csv)|*.csv";
                sfd.FileName = "valuemappings_export.csv";
                bool fileError = false;

                // Nothing is written if the dialog is cancelled.
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Any existing file is removed first; if the delete throws an IOException,
                    // fileError stops the export.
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
                            int columnCount = DGVValueMapping.Columns.Count;
                            string columnNames = "";
                            // One slot per grid row plus slot 0 for the header line.
                            string[] outputCsv = new string[DGVValueMapping.Rows.Count + 1];

                            // The first two headers are fixed as name and templateName, and the
                            // rest use the grid's header text. With three columns and a third
                            // header X, the header line is "name,templateName,X,", and every line
                            // keeps its trailing comma.
                            for (int i = 0; i < columnCount; i++)
                            {
                                if (i == 0)
                                {
                                    columnNames += "name" + ",";
                                }
                                else if (i == 1)
                                {
                                    columnNames += "templateName" + ",";
                                }
                                else
                                {
                                    columnNames += DGVValueMapping.Columns[i].HeaderText.ToString() + ",";
                                }
                            }
                            outputCsv[0] += columnNames;

                            // The index starts at 1 because slot 0 holds the header, so grid row i
                            // - 1 fills line i.
                            for (int i = 1; (i - 1) < DGVValueMapping.Rows.Count; i++)
                            {
                                for (int j = 0; j < columnCount; j++)
                                {
                                    // Null cells become empty fields.
                                    outputCsv[i] += DGVValueMapping.Rows[i - 1].Cells[j].Value?.ToString() + ",";
                                }
                            }

                            // Encoding.UTF8 makes WriteAllLines start the file with a UTF-8 byte
                            // order mark.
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
                // An empty grid shows this message instead of opening the dialog.
                MessageBox.Show("No Record To Export !!!", "Info");
            }
        }
    }
}
