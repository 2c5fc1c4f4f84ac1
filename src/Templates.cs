/*
 * Lets the user edit one switch template's command text and send it back to the server. Load
 * copies the caller-set template_name and template_data into the two boxes. Save builds a JSON
 * body from template_name and the edited text, sends it with Form1's shared PUT helper using url
 * and token, and logs the returned code.
 */
using Newtonsoft.Json;
using System;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    /// <summary>
    /// Shows a switch template's command text for editing and saves it. Set template_name,
    /// template_data (line ends CR LF), url and token before showing it.
    /// </summary>
    public class Templates : Form
    {
        private Label lblTemplateName;
        private TextBox txtTemplateName;
        private TextBox txtTemplateData;
        private Button btnSave;

        public string template_name { get; set; }
        public string template_data { get; set; }
        public string url { get; set; }
        public string token { get; set; }

        private System.ComponentModel.IContainer components = null;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public Templates()
        {
            InitializeComponent();
        }

        private void Templates_Load(object sender, EventArgs e)
        {
            // Load runs once, on first showing, so property changes made after Show never reach
            // the boxes.
            txtTemplateName.Text = template_name;
            txtTemplateData.Text = template_data;
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // The service keeps Unix line ends, so the CR LF added for the text box go again.
            string httppayload = "{\"name\": " + JsonConvert.ToString(template_name) + ", \"commandString\": " + JsonConvert.ToString(txtTemplateData.Text.Replace("\r\n", "\n")) + "}";

            // JsonConvert.ToString quotes and escapes each value, so a text of x, CR LF, y goes
            // out as the JSON string "x\ny". The name sent comes from template_name, not from the
            // read-only box.
            Form1.HTTPResults result = await Form1.HTTPPUTAsync(url, "api/provisioning/template/switch", httppayload, token);
            log.Info("Switch template " + template_name + " saved: " + result.code);

            // While Show returns false the dialog stays open with the edits, so the user can save
            // again.
            if (Form1.HTTPResultMessage.Show(result, "Switch Template"))
            {
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTemplateName = new Label();
            this.txtTemplateName = new TextBox();
            this.txtTemplateData = new TextBox();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // lblTemplateName
            // 
            this.lblTemplateName.AutoSize = true;
            this.lblTemplateName.Location = new System.Drawing.Point(12, 15);
            this.lblTemplateName.Name = "lblTemplateName";
            this.lblTemplateName.Text = "Switch Template";
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.Location = new System.Drawing.Point(110, 12);
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.ReadOnly = true;
            this.txtTemplateName.Size = new System.Drawing.Size(250, 20);
            // 
            // txtTemplateData
            // 
            this.txtTemplateData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTemplateData.Location = new System.Drawing.Point(12, 41);
            this.txtTemplateData.Multiline = true;
            this.txtTemplateData.Name = "txtTemplateData";
            this.txtTemplateData.ScrollBars = ScrollBars.Both;
            this.txtTemplateData.Size = new System.Drawing.Size(560, 370);
            this.txtTemplateData.TabIndex = 0;
            this.txtTemplateData.WordWrap = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new System.Drawing.Point(497, 420);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 32);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // Templates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 464);
            this.Controls.Add(this.lblTemplateName);
            this.Controls.Add(this.txtTemplateName);
            this.Controls.Add(this.txtTemplateData);
            this.Controls.Add(this.btnSave);
            this.Name = "Templates";
            this.Text = "Switch Template";
            this.Load += new EventHandler(this.Templates_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
