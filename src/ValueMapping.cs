/*
 * Shows a fixed dialog where the user names a value mapping, picks a switch template and fills one
 * text box per template variable, then posts the mapping as JSON. Choosing a template clears the
 * generated fields and asks the server for that template's variables with a GET. Each entry in the
 * answer's response.data becomes a label and text box below the fixed controls. Save builds the
 * JSON body from the name, the template text and the label/text pairs in creation order, posts it,
 * and closes the dialog when the body's statusCode is 200 or 201. The caller sets the template
 * table, url and token before the form loads, and both requests share one static HttpClient and
 * its default headers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public class valuemapping : Form
    {
        private TextBox txtValueMappingName;
        private ComboBox CBValueMappingTemplateName;
        private Button btnSave;
        private Label lblName;
        private Label lblSwitchTemplate;
        private Label label6;

        /// <summary>
        /// Bound to the combo box on Load, with its Name column shown as the text, so it must be
        /// set before the form loads.
        /// </summary>
        public DataTable switch_template_data { get; set; }
        public string template_name { get; set; }
        /// <summary>
        /// Base address; the api suffixes are appended straight onto it, so it must end where the
        /// api path begins, for example with a slash.
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// Sent as a Bearer token with both the GET and the POST.
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// generatedTextboxes and generatedLabels are filled in step, so index i holds one field's
        /// text box and its label; Save and DeleteInputFields both rely on that pairing.
        /// </summary>
        List<TextBox> generatedTextboxes = new List<TextBox>();
        List<Label> generatedLabels = new List<Label>();

        /// <summary>
        /// Counts the variable requests, so only the answer to the latest one makes fields when
        /// the template is changed again before an answer came.
        /// </summary>
        int variableRequests = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One client serves every form instance, and each request changes its default headers, so
        /// those headers carry over to later requests.
        /// </summary>
        private static System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public valuemapping()
        {
            InitializeComponent();
        }

        private void valuemapping_Load(object sender, EventArgs e)
        {
            // DisplayMember goes first, so the template name is the text already when setting the
            // DataSource selects the first template and its fields are loaded.
            CBValueMappingTemplateName.DisplayMember = "Name";
            CBValueMappingTemplateName.DataSource = switch_template_data;
        }

        /// <summary>
        /// Places the next field by counting all text boxes on the form, which includes the name
        /// box. With only that box, count is 1 and the field goes at y 98 with its label at 101.
        /// With one generated field, count is 2, giving 25*2+71 = 121 and a label at 124. The rows
        /// after that are at 146 and 171, 25 apart. The name becomes the label text and is part of
        /// both control names.
        /// </summary>
        private void CreateInputFields(string name)
        {
            TextBox txt = new TextBox();
            int count = this.Controls.OfType<TextBox>().ToList().Count;
            if (count == 1)
            {
                txt.Location = new System.Drawing.Point(110, 98);
            }
            else
            {
                txt.Location = new System.Drawing.Point(110, (25 * count) + 71);
            }
            txt.Size = new System.Drawing.Size(145, 20);
            txt.Name = "txt_" + name;
            this.Controls.Add(txt);

            generatedTextboxes.Add(txt);

            Label lbl = new Label();
            if (count == 1)
            {
                lbl.Location = new System.Drawing.Point(12, 101);
            }
            else
            {
                lbl.Location = new System.Drawing.Point(12, (25 * count) + 74);
            }
            lbl.Name = "lbl_" + name;
            lbl.Text = name;
            this.Controls.Add(lbl);

            generatedLabels.Add(lbl);
        }

        /// <summary>
        /// Takes every generated pair off the form and empties both lists, so the next count in
        /// CreateInputFields sees only the name box again.
        /// </summary>
        private void DeleteInputFields()
        {
            for (int i = 1; i <= generatedTextboxes.Count; i++)
            {
                this.Controls.Remove(generatedTextboxes[i - 1]);
                this.Controls.Remove(generatedLabels[i - 1]);
            }

            generatedTextboxes.Clear();
            generatedLabels.Clear();
        }

        /// <summary>
        /// Holds either the response's body, reason, headers and status, or only errorMessage when
        /// the request threw, in which case result stays null and code stays 0.
        /// </summary>
        public class HTTPResults
        {
            public string result { get; set; }
            public string reasonPhrase { get; set; }
            public System.Net.Http.Headers.HttpResponseHeaders headers { get; set; }
            public System.Net.HttpStatusCode code { get; set; }
            public string errorMessage { get; set; }
        }

        /// <summary>
        /// Sends a GET to url + suffix with the token as Bearer authorization and returns the body
        /// as text; any exception is caught and kept in errorMessage instead of being thrown.
        /// </summary>
        private static async System.Threading.Tasks.Task<HTTPResults> HTTPGETAsync(string url, string suffix, string accesstoken)
        {
            HTTPResults result = new HTTPResults();

            //enable TLS v1.1 and v1.2 in addition to the defaults provided by .NET
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

            // Both headers are set on the shared client rather than on this request, so they
            // remain for later requests, POSTs included.
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accesstoken);
            client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");

            try
            {
                using (System.Net.Http.HttpResponseMessage response = await client.GetAsync(new Uri(url + suffix)))
                {
                    // A missing content is replaced by an empty one, so the read below gives an
                    // empty string.
                    if (response.Content == null)
                    {
                        response.Content = new System.Net.Http.StringContent("");
                        response.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    }

                    using (System.Net.Http.HttpContent content = response.Content)
                    {
                        string resultString = await content.ReadAsStringAsync();
                        string reasonPhrase = response.ReasonPhrase;
                        System.Net.Http.Headers.HttpResponseHeaders headers = response.Headers;
                        System.Net.HttpStatusCode code = response.StatusCode;

                        log.Info("HTTPGetRequest status code: " + response.StatusCode.ToString());

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;
                    }
                }
            }
            catch (Exception ex)
            {
                result.errorMessage = ex.Message;
            }

            return result;
        }

        private async void GetValueMappingData()
        {
            // Takes a number for this request before awaiting. If the template changes while the
            // GET runs, the counter moves on and this answer is dropped. For example, two quick
            // changes take 1 and 2; when answer 1 arrives the counter is 2, so only answer 2 adds
            // fields.
            int request = ++variableRequests;
            // The chosen template's text is escaped so that spaces or symbols in it stay inside
            // the query value.
            string apisuffix = "api/provisioning/template/variables?templateName=" + Uri.EscapeDataString(CBValueMappingTemplateName.Text);
            HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
            if (request != variableRequests)
            {
                return;
            }

            // No answer, or a body that is not the expected JSON, is shown instead of ending the
            // program.
            try
            {
                dynamic JSONObject = JToken.Parse(result.result);

                // Expects a body shaped like {"response": {"data": ...}}; when data is null, no
                // fields are made and nothing is shown.
                dynamic objresponse = JSONObject.response.data;
                if (objresponse != null)
                {
                    foreach (var item in objresponse)
                    {
                        // Each entry's Value names one field, and fields are added in the order
                        // the server lists them.
                        CreateInputFields(item.Value);
                    }
                }
            }
            catch (Exception)
            {
                // errorMessage is preferred, so a failed request shows the exception text and a
                // bad body shows the body itself; the code reads 0 when no response arrived.
                MessageBox.Show("Something went wrong. \r\nResult code: " + result.code + " | " + (result.errorMessage ?? result.result), "Switch Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keeps the body's own statusCode as text; Save compares it with "200" and "201", not with
        /// the HTTP status.
        /// </summary>
        public class HTTPResultMessage
        {
            public object response { get; set; }
            public string code { get; set; }
            public string status { get; set; }
        }

        /// <summary>
        /// Works like HTTPGETAsync but posts the payload as UTF-8 JSON and logs failures. With an
        /// empty token it leaves whatever Authorization the shared client already holds.
        /// </summary>
        public static async System.Threading.Tasks.Task<HTTPResults> HTTPPOSTAsync(string url, string suffix, string payload, string accesstoken)
        {
            HTTPResults result = new HTTPResults();

            //enable TLS v1.1 and v1.2 in addition to the defaults provided by .NET
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

            // Clearing Accept on the shared client also affects any GET sent after this.
            client.DefaultRequestHeaders.Accept.Clear();
            if (accesstoken != "")
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accesstoken);
            }

            System.Net.Http.StringContent apipayload = new System.Net.Http.StringContent(payload, System.Text.Encoding.UTF8, "application/json");

            try
            {
                using (System.Net.Http.HttpResponseMessage response = await client.PostAsync(new Uri(url + suffix), apipayload))
                {
                    using (System.Net.Http.HttpContent content = response.Content)
                    {
                        string resultString = await content.ReadAsStringAsync();
                        string reasonPhrase = response.ReasonPhrase;
                        System.Net.Http.Headers.HttpResponseHeaders headers = response.Headers;
                        System.Net.HttpStatusCode code = response.StatusCode;

                        log.Info("HTTPPostRequest status code: " + response.StatusCode.ToString());

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;
                    }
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

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // JsonConvert.ToString quotes and escapes each string, so a quote typed in a name is
            // written with a backslash and cannot end the JSON string early. The body opens the
            // valueMapping object, and the loop below adds one pair per field.
            string httppayload = "{\"name\":" + JsonConvert.ToString(txtValueMappingName.Text) + ",\"templateName\":" + JsonConvert.ToString(CBValueMappingTemplateName.Text) + ", \"valueMapping\": { ";

            for (int i = 1; i <= generatedTextboxes.Count; i++)
            {
                // Label text is the key and the text box text is the value, in the order the
                // fields were created; two fields with the same label would give a duplicate key.
                httppayload = httppayload + JsonConvert.ToString(generatedLabels[i - 1].Text) + ": " + JsonConvert.ToString(generatedTextboxes[i - 1].Text) + ", ";
            }

            // Drops the comma after the last pair only, so the escaped names and values stay as
            // typed: { "a": "1", "b": "2", becomes { "a": "1", "b": "2"} }. With no fields the
            // text is {} }.
            httppayload = httppayload.TrimEnd(',', ' ') + "} }";

            log.Debug("Payload: " + httppayload);

            HTTPResults result = await HTTPPOSTAsync(url, "api/provisioning/valuemapping", httppayload, token);
            HTTPResultMessage result_message = new HTTPResultMessage();

            // No answer, or a body that is not JSON, is shown and the dialog stays open.
            try
            {
                dynamic JSONObject = JToken.Parse(result.result);

                result_message.code = JSONObject.statusCode;
                result_message.status = JSONObject.status;
                result_message.response = JSONObject.response;
            }
            catch (Exception)
            {
                MessageBox.Show("Something went wrong. \r\nResult code: " + result.code + " | " + (result.errorMessage ?? result.result), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Success is judged by the statusCode inside the body, so an HTTP 200 whose body
            // carries another code keeps the dialog open and shows the error.
            if (result_message.code == "200")
            {
                MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else if (result_message.code == "201")
            {
                MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
            {
                // Any other code keeps the dialog open, so the user can change the fields and save
                // again.
                MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Also fires when Load sets the DataSource, which fetches the first template's variables.
        /// </summary>
        private void CBValueMappingTemplateName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Old fields are removed first so that the new answer, which arrives after an await,
            // does not stack its fields under the old ones.
            DeleteInputFields();
            GetValueMappingData();
        }

        /// <summary>
        /// Disposes components when it is set, then the base form disposes itself and the controls
        /// still on it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the fixed controls, with the name box at y 45 and the template list at y 71, so
        /// generated fields start just below them at 98. The window has a fixed size and no
        /// minimize or maximize box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(valuemapping));
            this.txtValueMappingName = new TextBox();
            this.CBValueMappingTemplateName = new ComboBox();
            this.btnSave = new Button();
            this.lblName = new Label();
            this.lblSwitchTemplate = new Label();
            this.label6 = new Label();
            this.SuspendLayout();
            // 
            // txtValueMappingName
            // 
            this.txtValueMappingName.Location = new System.Drawing.Point(110, 45);
            this.txtValueMappingName.Name = "txtValueMappingName";
            this.txtValueMappingName.Size = new System.Drawing.Size(145, 20);
            this.txtValueMappingName.TabIndex = 0;
            // 
            // CBValueMappingTemplateName
            // 
            this.CBValueMappingTemplateName.FormattingEnabled = true;
            this.CBValueMappingTemplateName.Location = new System.Drawing.Point(110, 71);
            this.CBValueMappingTemplateName.Name = "CBValueMappingTemplateName";
            this.CBValueMappingTemplateName.Size = new System.Drawing.Size(145, 21);
            this.CBValueMappingTemplateName.TabIndex = 1;
            this.CBValueMappingTemplateName.SelectedIndexChanged += new EventHandler(this.CBValueMappingTemplateName_SelectedIndexChanged);
            // 
            // btnSave
            // 
            this.btnSave.Image = (System.Drawing.Image)resources.GetObject("btnSave.Image");
            this.btnSave.Location = new System.Drawing.Point(291, 426);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 32);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 48);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "Name";
            // 
            // lblSwitchTemplate
            // 
            this.lblSwitchTemplate.AutoSize = true;
            this.lblSwitchTemplate.Location = new System.Drawing.Point(12, 74);
            this.lblSwitchTemplate.Name = "lblSwitchTemplate";
            this.lblSwitchTemplate.Size = new System.Drawing.Size(86, 13);
            this.lblSwitchTemplate.TabIndex = 4;
            this.lblSwitchTemplate.Text = "Switch Template";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(224, 26);
            this.label6.TabIndex = 14;
            this.label6.Text = "New Value Mapping";
            // 
            // valuemapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 470);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblSwitchTemplate);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.CBValueMappingTemplateName);
            this.Controls.Add(this.txtValueMappingName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "valuemapping";
            this.Text = "valuemapping";
            this.Load += new EventHandler(this.valuemapping_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
