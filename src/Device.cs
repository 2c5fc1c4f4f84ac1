/*
 * Edits one provisioning rule in a dialog and saves it over HTTP. The caller fills the public
 * properties first. device_Load binds the combo boxes to the two tables and copies the *_data
 * strings into the controls. btnSave_Click then reads the controls back into a JSON body and sends
 * it through Form1's static HTTP helpers, using url and token.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    /// <summary>
    /// Creates a provisioning rule, or edits the one named by instanceid_data. Set url, token,
    /// switchtemplates_data and mgtusertemplate_datatable (both need a "Name" column) before
    /// showing it; the *_data strings fill the fields.
    /// </summary>
    public class device : Form
    {
        private Label lblTitle;
        private Label lblSerial;
        private TextBox txtSerial;
        private Label lblProvisioningTemplate;
        private ComboBox CBProvisioningTemplate;
        private Label lblValueMapping;
        private TextBox txtValueMapping;
        private Label lblMgtUserTemplate;
        private ComboBox CBMgtUserTemplate;
        private Button btnSave;

        public string url { get; set; }
        public string token { get; set; }
        /// <summary>
        /// Null or empty means a new rule; any other value changes the title on load and makes Save
        /// send PUT with this value as instanceid.
        /// </summary>
        public string instanceid_data { get; set; }
        public string serialnr_data { get; set; }
        public string mgtusertemplate_data { get; set; }
        public DataTable mgtusertemplate_datatable { get; set; }
        public string provtemplate_data { get; set; }
        public DataTable switchtemplates_data { get; set; }
        public string valuemapping_data { get; set; }

        private System.ComponentModel.IContainer components = null;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public device()
        {
            InitializeComponent();
        }

        private void device_Load(object sender, EventArgs e)
        {
            CBProvisioningTemplate.DataSource = switchtemplates_data;
            CBProvisioningTemplate.DisplayMember = "Name";
            CBMgtUserTemplate.DataSource = mgtusertemplate_datatable;
            CBMgtUserTemplate.DisplayMember = "Name";

            // The values passed in are shown as they are, so a new rule starts from the first
            // template of each list unless a value was given.
            txtSerial.Text = serialnr_data;
            txtValueMapping.Text = valuemapping_data;
            // Both combo boxes stay editable, so a stored name missing from the table is still
            // shown and is sent back as typed.
            if (!string.IsNullOrEmpty(provtemplate_data))
                CBProvisioningTemplate.Text = provtemplate_data;
            if (!string.IsNullOrEmpty(mgtusertemplate_data))
                CBMgtUserTemplate.Text = mgtusertemplate_data;
            if (!string.IsNullOrEmpty(instanceid_data))
                lblTitle.Text = "Edit Provisioning Rule";
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // The same body as btnImportRules_Click sends; an update also names the rule.
            string httppayload = "{\"serialOrMac\": " + JsonConvert.ToString(txtSerial.Text)
                + ",\"provisioningTemplate\": " + JsonConvert.ToString(CBProvisioningTemplate.Text)
                + ",\"valueMapping\": " + JsonConvert.ToString(txtValueMapping.Text)
                + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(CBMgtUserTemplate.Text)
                + ",\"writeMemory\": \"true\"";

            // The body above is left without its closing brace so each branch can finish it. With
            // serial AB12 and an empty mapping it reads {"serialOrMac": "AB12", ...,
            // "valueMapping": "", ..., "writeMemory": "true"}. JsonConvert.ToString quotes and
            // escapes each field, so a quote typed into a box is sent as \".
            Form1.HTTPResults result;
            if (string.IsNullOrEmpty(instanceid_data))
            {
                result = await Form1.HTTPPOSTAsync(url, "api/provisioning/template/rule", httppayload + "}", token);
            }
            else
            {
                // An edit appends the id as a last quoted field before closing, for example
                // ,"instanceid": "42"}.
                result = await Form1.HTTPPUTAsync(url, "api/provisioning/template/rule", httppayload + ",\"instanceid\": " + JsonConvert.ToString(instanceid_data) + "}", token);
            }
            log.Info("Provisioning rule saved for " + txtSerial.Text + ": " + result.code);

            // The dialog closes only when Show returns true; otherwise it stays open with the
            // entered values so Save can be pressed again.
            if (Form1.HTTPResultMessage.Show(result, "Provisioning Rule"))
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
            this.lblTitle = new Label();
            this.lblSerial = new Label();
            this.txtSerial = new TextBox();
            this.lblProvisioningTemplate = new Label();
            this.CBProvisioningTemplate = new ComboBox();
            this.lblValueMapping = new Label();
            this.txtValueMapping = new TextBox();
            this.lblMgtUserTemplate = new Label();
            this.CBMgtUserTemplate = new ComboBox();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "New Provisioning Rule";
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(12, 48);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Text = "Serial Number / MAC";
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(160, 45);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(200, 20);
            this.txtSerial.TabIndex = 0;
            // 
            // lblProvisioningTemplate
            // 
            this.lblProvisioningTemplate.AutoSize = true;
            this.lblProvisioningTemplate.Location = new System.Drawing.Point(12, 74);
            this.lblProvisioningTemplate.Name = "lblProvisioningTemplate";
            this.lblProvisioningTemplate.Text = "Provisioning Template";
            // 
            // CBProvisioningTemplate
            // 
            this.CBProvisioningTemplate.FormattingEnabled = true;
            this.CBProvisioningTemplate.Location = new System.Drawing.Point(160, 71);
            this.CBProvisioningTemplate.Name = "CBProvisioningTemplate";
            this.CBProvisioningTemplate.Size = new System.Drawing.Size(200, 21);
            this.CBProvisioningTemplate.TabIndex = 1;
            // 
            // lblValueMapping
            // 
            this.lblValueMapping.AutoSize = true;
            this.lblValueMapping.Location = new System.Drawing.Point(12, 101);
            this.lblValueMapping.Name = "lblValueMapping";
            this.lblValueMapping.Text = "Value Mapping";
            // 
            // txtValueMapping
            // 
            this.txtValueMapping.Location = new System.Drawing.Point(160, 98);
            this.txtValueMapping.Name = "txtValueMapping";
            this.txtValueMapping.Size = new System.Drawing.Size(200, 20);
            this.txtValueMapping.TabIndex = 2;
            // 
            // lblMgtUserTemplate
            // 
            this.lblMgtUserTemplate.AutoSize = true;
            this.lblMgtUserTemplate.Location = new System.Drawing.Point(12, 127);
            this.lblMgtUserTemplate.Name = "lblMgtUserTemplate";
            this.lblMgtUserTemplate.Text = "Mgt User Template";
            // 
            // CBMgtUserTemplate
            // 
            this.CBMgtUserTemplate.FormattingEnabled = true;
            this.CBMgtUserTemplate.Location = new System.Drawing.Point(160, 124);
            this.CBMgtUserTemplate.Name = "CBMgtUserTemplate";
            this.CBMgtUserTemplate.Size = new System.Drawing.Size(200, 21);
            this.CBMgtUserTemplate.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(285, 160);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 32);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // device
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 204);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.lblProvisioningTemplate);
            this.Controls.Add(this.CBProvisioningTemplate);
            this.Controls.Add(this.lblValueMapping);
            this.Controls.Add(this.txtValueMapping);
            this.Controls.Add(this.lblMgtUserTemplate);
            this.Controls.Add(this.CBMgtUserTemplate);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "device";
            this.Text = "Provisioning Rule";
            this.Load += new EventHandler(this.device_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
