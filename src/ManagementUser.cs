/*
 * Dialog that creates a management user template or edits an existing one through the provisioning
 * API. On load, a non-null mgtusertemplate_data switches it to edit mode and fills the boxes from
 * its nested snmpProfile and ftpCLIProfile values. Save writes the boxes into a copy of that
 * object, or into a new one, and sends it with POST to create or PUT to edit. The form closes only
 * when Form1.HTTPResultMessage.Show returns true.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    /// <summary>
    /// Creates a management user template, or edits mgtusertemplate_data (the template as the
    /// service returns it) when that is set. Set url and token before showing it.
    /// </summary>
    public class managementuser : Form
    {
        private Label lblTitle;
        private Label lblName;
        private TextBox txtName;
        private Label lblSnmpUsername;
        private TextBox txtSnmpUsername;
        private Label lblSnmpCredentialsType;
        private TextBox txtSnmpCredentialsType;
        private Label lblFtpCLIUsername;
        private TextBox txtFtpCLIUsername;
        private Label lblFtpCLICredentialsType;
        private TextBox txtFtpCLICredentialsType;
        private Button btnSave;

        public JObject mgtusertemplate_data { get; set; }
        public string url { get; set; }
        public string token { get; set; }

        private System.ComponentModel.IContainer components = null;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public managementuser()
        {
            InitializeComponent();
        }

        private void managementuser_Load(object sender, EventArgs e)
        {
            // mgtusertemplate_data must be set before the form loads: if it is set later, the
            // dialog stays in create mode but Save still sends a PUT.
            if (mgtusertemplate_data != null)
            {
                // The service finds the template to update by its name, so the name stays fixed.
                lblTitle.Text = "Edit Management User Template";
                txtName.ReadOnly = true;
                txtName.Text = (string)mgtusertemplate_data["name"];
                // SelectToken yields null when a profile or key is absent, and assigning null to
                // Text leaves the box empty.
                txtSnmpUsername.Text = (string)mgtusertemplate_data.SelectToken("snmpProfile.username");
                txtSnmpCredentialsType.Text = (string)mgtusertemplate_data.SelectToken("snmpProfile.credentialsType");
                txtFtpCLIUsername.Text = (string)mgtusertemplate_data.SelectToken("ftpCLIProfile.username");
                txtFtpCLICredentialsType.Text = (string)mgtusertemplate_data.SelectToken("ftpCLIProfile.credentialsType");
            }
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // An edited template is sent back whole, so the fields this dialog does not show keep
            // their values.
            JObject template = (JObject)mgtusertemplate_data?.DeepClone() ?? new JObject();
            // Returns the named nested object and replaces a missing or non-object value, so
            // {"snmpProfile": null} becomes {"snmpProfile": {}} before the username is written.
            JObject Profile(string name)
            {
                if (!(template[name] is JObject profile))
                {
                    profile = new JObject();
                    template[name] = profile;
                }
                return profile;
            }
            // In edit mode txtName is read-only, so this writes back the same name.
            template["name"] = txtName.Text;
            Profile("snmpProfile")["username"] = txtSnmpUsername.Text;
            Profile("snmpProfile")["credentialsType"] = txtSnmpCredentialsType.Text;
            Profile("ftpCLIProfile")["username"] = txtFtpCLIUsername.Text;
            Profile("ftpCLIProfile")["credentialsType"] = txtFtpCLICredentialsType.Text;

            Form1.HTTPResults result;
            if (mgtusertemplate_data == null)
            {
                // Creating and editing use the same path, and only the HTTP method differs.
                result = await Form1.HTTPPOSTAsync(url, "api/provisioning/mgmtuserstemplate", template.ToString(), token);
            }
            else
            {
                result = await Form1.HTTPPUTAsync(url, "api/provisioning/mgmtuserstemplate", template.ToString(), token);
            }
            log.Info("Management user template " + txtName.Text + " saved: " + result.code);

            // When this returns false, the dialog stays open with the typed values, and
            // mgtusertemplate_data is unchanged because the edits went into the clone.
            if (Form1.HTTPResultMessage.Show(result, "Management User Template"))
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

        /// <summary>
        /// Besides the layout, this wires the Load handler that fills the boxes in edit mode and
        /// the Save click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblSnmpUsername = new Label();
            this.txtSnmpUsername = new TextBox();
            this.lblSnmpCredentialsType = new Label();
            this.txtSnmpCredentialsType = new TextBox();
            this.lblFtpCLIUsername = new Label();
            this.txtFtpCLIUsername = new TextBox();
            this.lblFtpCLICredentialsType = new Label();
            this.txtFtpCLICredentialsType = new TextBox();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "New Management User Template";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 48);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(170, 45);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblSnmpUsername
            // 
            this.lblSnmpUsername.AutoSize = true;
            this.lblSnmpUsername.Location = new System.Drawing.Point(12, 74);
            this.lblSnmpUsername.Name = "lblSnmpUsername";
            this.lblSnmpUsername.Text = "SNMP Username";
            // 
            // txtSnmpUsername
            // 
            this.txtSnmpUsername.Location = new System.Drawing.Point(170, 71);
            this.txtSnmpUsername.Name = "txtSnmpUsername";
            this.txtSnmpUsername.Size = new System.Drawing.Size(200, 20);
            this.txtSnmpUsername.TabIndex = 1;
            // 
            // lblSnmpCredentialsType
            // 
            this.lblSnmpCredentialsType.AutoSize = true;
            this.lblSnmpCredentialsType.Location = new System.Drawing.Point(12, 100);
            this.lblSnmpCredentialsType.Name = "lblSnmpCredentialsType";
            this.lblSnmpCredentialsType.Text = "SNMP Credential Type";
            // 
            // txtSnmpCredentialsType
            // 
            this.txtSnmpCredentialsType.Location = new System.Drawing.Point(170, 97);
            this.txtSnmpCredentialsType.Name = "txtSnmpCredentialsType";
            this.txtSnmpCredentialsType.Size = new System.Drawing.Size(200, 20);
            this.txtSnmpCredentialsType.TabIndex = 2;
            // 
            // lblFtpCLIUsername
            // 
            this.lblFtpCLIUsername.AutoSize = true;
            this.lblFtpCLIUsername.Location = new System.Drawing.Point(12, 126);
            this.lblFtpCLIUsername.Name = "lblFtpCLIUsername";
            this.lblFtpCLIUsername.Text = "FTP/CLI Username";
            // 
            // txtFtpCLIUsername
            // 
            this.txtFtpCLIUsername.Location = new System.Drawing.Point(170, 123);
            this.txtFtpCLIUsername.Name = "txtFtpCLIUsername";
            this.txtFtpCLIUsername.Size = new System.Drawing.Size(200, 20);
            this.txtFtpCLIUsername.TabIndex = 3;
            // 
            // lblFtpCLICredentialsType
            // 
            this.lblFtpCLICredentialsType.AutoSize = true;
            this.lblFtpCLICredentialsType.Location = new System.Drawing.Point(12, 152);
            this.lblFtpCLICredentialsType.Name = "lblFtpCLICredentialsType";
            this.lblFtpCLICredentialsType.Text = "FTP/CLI Credential Type";
            // 
            // txtFtpCLICredentialsType
            // 
            this.txtFtpCLICredentialsType.Location = new System.Drawing.Point(170, 149);
            this.txtFtpCLICredentialsType.Name = "txtFtpCLICredentialsType";
            this.txtFtpCLICredentialsType.Size = new System.Drawing.Size(200, 20);
            this.txtFtpCLICredentialsType.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(295, 185);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 32);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // managementuser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 229);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblSnmpUsername);
            this.Controls.Add(this.txtSnmpUsername);
            this.Controls.Add(this.lblSnmpCredentialsType);
            this.Controls.Add(this.txtSnmpCredentialsType);
            this.Controls.Add(this.lblFtpCLIUsername);
            this.Controls.Add(this.txtFtpCLIUsername);
            this.Controls.Add(this.lblFtpCLICredentialsType);
            this.Controls.Add(this.txtFtpCLICredentialsType);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "managementuser";
            this.Text = "Management User Template";
            this.Load += new EventHandler(this.managementuser_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
