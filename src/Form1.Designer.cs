using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.TPSettings = new TabPage();
            this.label1 = new Label();
            this.txtUrl = new TextBox();
            this.label2 = new Label();
            this.txtUsername = new TextBox();
            this.label3 = new Label();
            this.txtPassword = new TextBox();
            this.RBov2500 = new RadioButton();
            this.RBovcirrus4 = new RadioButton();
            this.btnLogin = new Button();
            this.btnLogout = new Button();
            this.btnAbout = new Button();
            this.btnOpenOmniVistaMain = new Button();
            this.chbDebug = new CheckBox();
            this.pictureBox1 = new PictureBox();
            this.textBox1 = new TextBox();
            this.label4 = new Label();
            this.txtAccessToken = new TextBox();
            this.label7 = new Label();
            this.txtTenantID = new TextBox();
            this.TPDevices = new TabPage();
            this.splitContainerDevices = new SplitContainer();
            this.btnGetDevices = new Button();
            this.btnDeviceCreateProvRule = new Button();
            this.btnOpenOmniVistaDevices = new Button();
            this.label8 = new Label();
            this.txtFilterDevices = new TextBox();
            this.DGVDevices = new DataGridView();
            this.TPProvisioning = new TabPage();
            this.splitContainerProvisioning = new SplitContainer();
            this.btnGetProvisioningRules = new Button();
            this.btnRefresh = new Button();
            this.btnNewDeviceRule = new Button();
            this.btnEditDevice = new Button();
            this.btnOpenTemplate = new Button();
            this.btnProvisioningExport = new Button();
            this.btnImportRules = new Button();
            this.progressBar_Import = new ProgressBar();
            this.btnOpenImportLog = new Button();
            this.btnOpenWebProvisioning = new Button();
            this.splitContainerProvisioningData = new SplitContainer();
            this.DGVProvisioning = new DataGridView();
            this.txtProvisioningRulesDebug = new TextBox();
            this.TPSwitchTemplates = new TabPage();
            this.splitContainerTemplates = new SplitContainer();
            this.btnSwitchTemplates = new Button();
            this.btnSTOpenTemplate = new Button();
            this.btnDeleteTemplate = new Button();
            this.splitContainerSwitchTemplates2 = new SplitContainer();
            this.DGVSwitchTemplates = new DataGridView();
            this.txtSwitchTemplates = new TextBox();
            this.TPManagementUser = new TabPage();
            this.splitContainerManagementUser = new SplitContainer();
            this.btnManagementUserRefresh = new Button();
            this.btnManagementUserNew = new Button();
            this.btnManagementUserEdit = new Button();
            this.btnDeleteManagementUser = new Button();
            this.DGVManagementUser = new DataGridView();
            this.TPValueMappings = new TabPage();
            this.splitContainerValueMapping = new SplitContainer();
            this.label9 = new Label();
            this.CBvaluemappingswitchtemplate = new ComboBox();
            this.btnValueMappingsRefresh = new Button();
            this.btnValueMappingNew = new Button();
            this.btnValueMappingSave = new Button();
            this.btnValueMappingDelete = new Button();
            this.btnValueMappingExport = new Button();
            this.btnValueMappingImport = new Button();
            this.VMprogressBar_Import = new ProgressBar();
            this.btnValueMappingOpenLastLog = new Button();
            this.splitContainerValueMappingData = new SplitContainer();
            this.DGVValueMapping = new DataGridView();
            this.txtValueMappingsDebug = new TextBox();
            this.TPDebug = new TabPage();
            this.splitContainerDebug = new SplitContainer();
            this.lblDebugLog = new Label();
            this.btnDebugOpenLogFolder = new Button();
            this.btnDebugOpenLogSPT = new Button();
            this.label6 = new Label();
            this.txtResultCode = new TextBox();
            this.label5 = new Label();
            this.txtResults = new TextBox();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.tabControl1.SuspendLayout();
            this.TPSettings.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.TPDevices.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerDevices)).BeginInit();
            this.splitContainerDevices.SuspendLayout();
            ((ISupportInitialize)(this.DGVDevices)).BeginInit();
            this.TPProvisioning.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerProvisioning)).BeginInit();
            this.splitContainerProvisioning.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerProvisioningData)).BeginInit();
            this.splitContainerProvisioningData.SuspendLayout();
            ((ISupportInitialize)(this.DGVProvisioning)).BeginInit();
            this.TPSwitchTemplates.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerTemplates)).BeginInit();
            this.splitContainerTemplates.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerSwitchTemplates2)).BeginInit();
            this.splitContainerSwitchTemplates2.SuspendLayout();
            ((ISupportInitialize)(this.DGVSwitchTemplates)).BeginInit();
            this.TPManagementUser.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerManagementUser)).BeginInit();
            this.splitContainerManagementUser.SuspendLayout();
            ((ISupportInitialize)(this.DGVManagementUser)).BeginInit();
            this.TPValueMappings.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerValueMapping)).BeginInit();
            this.splitContainerValueMapping.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerValueMappingData)).BeginInit();
            this.splitContainerValueMappingData.SuspendLayout();
            ((ISupportInitialize)(this.DGVValueMapping)).BeginInit();
            this.TPDebug.SuspendLayout();
            ((ISupportInitialize)(this.splitContainerDebug)).BeginInit();
            this.splitContainerDebug.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // tabControl1
            this.tabControl1.Controls.AddRange(new Control[] {
                this.TPSettings, this.TPDevices, this.TPProvisioning, this.TPSwitchTemplates,
                this.TPManagementUser, this.TPValueMappings, this.TPDebug});
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(1000, 628);
            // TPSettings
            this.TPSettings.Controls.AddRange(new Control[] {
                this.label1, this.txtUrl, this.label2, this.txtUsername, this.label3, this.txtPassword,
                this.RBov2500, this.RBovcirrus4, this.btnLogin, this.btnLogout, this.btnAbout,
                this.btnOpenOmniVistaMain, this.chbDebug, this.pictureBox1, this.textBox1, this.label4,
                this.txtAccessToken, this.label7, this.txtTenantID});
            this.TPSettings.Name = "TPSettings";
            this.TPSettings.Padding = new Padding(3);
            this.TPSettings.Text = "Settings";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 20);
            this.label1.Name = "label1";
            this.label1.Text = "Server URL:";
            // txtUrl
            this.txtUrl.Location = new Point(120, 17);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new Size(350, 20);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 50);
            this.label2.Name = "label2";
            this.label2.Text = "User name:";
            // txtUsername
            this.txtUsername.Location = new Point(120, 47);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(250, 20);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 80);
            this.label3.Name = "label3";
            this.label3.Text = "Password:";
            // txtPassword
            this.txtPassword.Location = new Point(120, 77);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(250, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            // RBov2500
            this.RBov2500.AutoSize = true;
            this.RBov2500.Location = new Point(120, 107);
            this.RBov2500.Name = "RBov2500";
            this.RBov2500.Text = "Edition ov2500";
            this.RBov2500.CheckedChanged += new System.EventHandler(this.RBov2500_CheckedChanged);
            // RBovcirrus4
            this.RBovcirrus4.AutoSize = true;
            this.RBovcirrus4.Location = new Point(260, 107);
            this.RBovcirrus4.Name = "RBovcirrus4";
            this.RBovcirrus4.Text = "Edition ovcirrus4";
            this.RBovcirrus4.CheckedChanged += new System.EventHandler(this.RBovcirrus4_CheckedChanged);
            // btnLogin
            this.btnLogin.Location = new Point(120, 137);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(100, 28);
            this.btnLogin.Text = "Log In";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // btnLogout
            this.btnLogout.Location = new Point(230, 137);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new Size(100, 28);
            this.btnLogout.Text = "Log Out";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // btnAbout
            this.btnAbout.Location = new Point(340, 137);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new Size(100, 28);
            this.btnAbout.Text = "About";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // btnOpenOmniVistaMain
            this.btnOpenOmniVistaMain.Location = new Point(120, 173);
            this.btnOpenOmniVistaMain.Name = "btnOpenOmniVistaMain";
            this.btnOpenOmniVistaMain.Size = new Size(210, 28);
            this.btnOpenOmniVistaMain.Text = "Open Dashboard";
            this.btnOpenOmniVistaMain.Click += new System.EventHandler(this.btnOpenOmniVistaMain_Click);
            // chbDebug
            this.chbDebug.AutoSize = true;
            this.chbDebug.Location = new Point(120, 213);
            this.chbDebug.Name = "chbDebug";
            this.chbDebug.Text = "Debug mode";
            this.chbDebug.CheckedChanged += new System.EventHandler(this.chbDebug_CheckedChanged);
            // pictureBox1
            this.pictureBox1.Location = new Point(650, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(320, 100);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            // textBox1
            this.textBox1.Location = new Point(650, 127);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new Size(320, 330);
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new Point(15, 250);
            this.label4.Name = "label4";
            this.label4.Text = "Access token:";
            // txtAccessToken
            this.txtAccessToken.Location = new Point(120, 247);
            this.txtAccessToken.Name = "txtAccessToken";
            this.txtAccessToken.Size = new Size(500, 20);
            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new Point(15, 280);
            this.label7.Name = "label7";
            this.label7.Text = "Tenant ID:";
            // txtTenantID
            this.txtTenantID.Location = new Point(120, 277);
            this.txtTenantID.Name = "txtTenantID";
            this.txtTenantID.Size = new Size(300, 20);
            // TPDevices
            this.TPDevices.Controls.Add(this.splitContainerDevices);
            this.TPDevices.Name = "TPDevices";
            this.TPDevices.Padding = new Padding(3);
            this.TPDevices.Text = "Devices";
            // splitContainerDevices
            this.splitContainerDevices.Dock = DockStyle.Fill;
            this.splitContainerDevices.FixedPanel = FixedPanel.Panel1;
            this.splitContainerDevices.Name = "splitContainerDevices";
            this.splitContainerDevices.Orientation = Orientation.Horizontal;
            this.splitContainerDevices.Panel1.Controls.AddRange(new Control[] {
                this.btnGetDevices, this.btnDeviceCreateProvRule, this.btnOpenOmniVistaDevices, this.label8,
                this.txtFilterDevices});
            this.splitContainerDevices.Panel2.Controls.Add(this.DGVDevices);
            this.splitContainerDevices.Size = new Size(986, 596);
            this.splitContainerDevices.SplitterDistance = 50;
            // btnGetDevices
            this.btnGetDevices.Location = new Point(8, 8);
            this.btnGetDevices.Name = "btnGetDevices";
            this.btnGetDevices.Size = new Size(140, 28);
            this.btnGetDevices.Text = "Refresh Devices";
            this.btnGetDevices.Click += new System.EventHandler(this.btnGetDevices_Click);
            // btnDeviceCreateProvRule
            this.btnDeviceCreateProvRule.Location = new Point(156, 8);
            this.btnDeviceCreateProvRule.Name = "btnDeviceCreateProvRule";
            this.btnDeviceCreateProvRule.Size = new Size(190, 28);
            this.btnDeviceCreateProvRule.Text = "Create Rule from Device";
            this.btnDeviceCreateProvRule.Click += new System.EventHandler(this.btnDeviceCreateProvRule_Click);
            // btnOpenOmniVistaDevices
            this.btnOpenOmniVistaDevices.Location = new Point(354, 8);
            this.btnOpenOmniVistaDevices.Name = "btnOpenOmniVistaDevices";
            this.btnOpenOmniVistaDevices.Size = new Size(170, 28);
            this.btnOpenOmniVistaDevices.Text = "Open Device Catalog";
            this.btnOpenOmniVistaDevices.Click += new System.EventHandler(this.btnOpenOmniVistaDevices_Click);
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new Point(550, 15);
            this.label8.Name = "label8";
            this.label8.Text = "Filter:";
            // txtFilterDevices
            this.txtFilterDevices.Location = new Point(595, 12);
            this.txtFilterDevices.Name = "txtFilterDevices";
            this.txtFilterDevices.Size = new Size(250, 20);
            this.txtFilterDevices.TextChanged += new System.EventHandler(this.txtFilterDevices_TextChanged);
            // DGVDevices
            this.DGVDevices.AllowUserToAddRows = false;
            this.DGVDevices.Dock = DockStyle.Fill;
            this.DGVDevices.Name = "DGVDevices";
            this.DGVDevices.ReadOnly = true;
            // TPProvisioning
            this.TPProvisioning.Controls.Add(this.splitContainerProvisioning);
            this.TPProvisioning.Name = "TPProvisioning";
            this.TPProvisioning.Padding = new Padding(3);
            this.TPProvisioning.Text = "Provisioning Rules";
            // splitContainerProvisioning
            this.splitContainerProvisioning.Dock = DockStyle.Fill;
            this.splitContainerProvisioning.FixedPanel = FixedPanel.Panel1;
            this.splitContainerProvisioning.Name = "splitContainerProvisioning";
            this.splitContainerProvisioning.Panel1.Controls.AddRange(new Control[] {
                this.btnGetProvisioningRules, this.btnRefresh, this.btnNewDeviceRule, this.btnEditDevice,
                this.btnOpenTemplate, this.btnProvisioningExport, this.btnImportRules,
                this.progressBar_Import, this.btnOpenImportLog, this.btnOpenWebProvisioning});
            this.splitContainerProvisioning.Panel2.Controls.Add(this.splitContainerProvisioningData);
            this.splitContainerProvisioning.Size = new Size(986, 596);
            this.splitContainerProvisioning.SplitterDistance = 230;
            // btnGetProvisioningRules
            this.btnGetProvisioningRules.Location = new Point(10, 10);
            this.btnGetProvisioningRules.Name = "btnGetProvisioningRules";
            this.btnGetProvisioningRules.Size = new Size(180, 28);
            this.btnGetProvisioningRules.Text = "Refresh Rules";
            this.btnGetProvisioningRules.Click += new System.EventHandler(this.btnGetProvisioningRules_Click);
            // btnRefresh
            this.btnRefresh.Location = new Point(10, 44);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(180, 28);
            this.btnRefresh.Text = "Refresh All Data";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // btnNewDeviceRule
            this.btnNewDeviceRule.Location = new Point(10, 78);
            this.btnNewDeviceRule.Name = "btnNewDeviceRule";
            this.btnNewDeviceRule.Size = new Size(180, 28);
            this.btnNewDeviceRule.Text = "New Rule";
            this.btnNewDeviceRule.Click += new System.EventHandler(this.btnNewDeviceRule_Click);
            // btnEditDevice
            this.btnEditDevice.Location = new Point(10, 112);
            this.btnEditDevice.Name = "btnEditDevice";
            this.btnEditDevice.Size = new Size(180, 28);
            this.btnEditDevice.Text = "Edit Selected Rule";
            this.btnEditDevice.Click += new System.EventHandler(this.btnEditDevice_Click);
            // btnOpenTemplate
            this.btnOpenTemplate.Location = new Point(10, 146);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new Size(180, 28);
            this.btnOpenTemplate.Text = "Open Rule\'s Template";
            this.btnOpenTemplate.Click += new System.EventHandler(this.btnOpenTemplate_Click);
            // btnProvisioningExport
            this.btnProvisioningExport.Location = new Point(10, 180);
            this.btnProvisioningExport.Name = "btnProvisioningExport";
            this.btnProvisioningExport.Size = new Size(180, 28);
            this.btnProvisioningExport.Text = "Export Rules to CSV";
            this.btnProvisioningExport.Click += new System.EventHandler(this.btnProvisioningExport_Click);
            // btnImportRules
            this.btnImportRules.Location = new Point(10, 214);
            this.btnImportRules.Name = "btnImportRules";
            this.btnImportRules.Size = new Size(180, 28);
            this.btnImportRules.Text = "Import Rules from CSV";
            this.btnImportRules.Click += new System.EventHandler(this.btnImportRules_Click);
            // progressBar_Import
            this.progressBar_Import.Location = new Point(10, 248);
            this.progressBar_Import.Name = "progressBar_Import";
            this.progressBar_Import.Size = new Size(180, 20);
            // btnOpenImportLog
            this.btnOpenImportLog.Location = new Point(10, 274);
            this.btnOpenImportLog.Name = "btnOpenImportLog";
            this.btnOpenImportLog.Size = new Size(180, 28);
            this.btnOpenImportLog.Text = "Open Import Log";
            this.btnOpenImportLog.Click += new System.EventHandler(this.btnOpenImportLog_Click);
            // btnOpenWebProvisioning
            this.btnOpenWebProvisioning.Location = new Point(10, 316);
            this.btnOpenWebProvisioning.Name = "btnOpenWebProvisioning";
            this.btnOpenWebProvisioning.Size = new Size(180, 28);
            this.btnOpenWebProvisioning.Text = "Open Rules Web Page";
            this.btnOpenWebProvisioning.Click += new System.EventHandler(this.btnOpenWebProvisioning_Click);
            // splitContainerProvisioningData
            this.splitContainerProvisioningData.Dock = DockStyle.Fill;
            this.splitContainerProvisioningData.Name = "splitContainerProvisioningData";
            this.splitContainerProvisioningData.Orientation = Orientation.Horizontal;
            this.splitContainerProvisioningData.Panel1.Controls.Add(this.DGVProvisioning);
            this.splitContainerProvisioningData.Panel2.Controls.Add(this.txtProvisioningRulesDebug);
            this.splitContainerProvisioningData.Size = new Size(752, 596);
            this.splitContainerProvisioningData.SplitterDistance = 400;
            // DGVProvisioning
            this.DGVProvisioning.AllowUserToAddRows = false;
            this.DGVProvisioning.Dock = DockStyle.Fill;
            this.DGVProvisioning.Name = "DGVProvisioning";
            this.DGVProvisioning.ReadOnly = true;
            // txtProvisioningRulesDebug
            this.txtProvisioningRulesDebug.Dock = DockStyle.Fill;
            this.txtProvisioningRulesDebug.Multiline = true;
            this.txtProvisioningRulesDebug.Name = "txtProvisioningRulesDebug";
            this.txtProvisioningRulesDebug.ScrollBars = ScrollBars.Both;
            // TPSwitchTemplates
            this.TPSwitchTemplates.Controls.Add(this.splitContainerTemplates);
            this.TPSwitchTemplates.Name = "TPSwitchTemplates";
            this.TPSwitchTemplates.Padding = new Padding(3);
            this.TPSwitchTemplates.Text = "Switch Templates";
            // splitContainerTemplates
            this.splitContainerTemplates.Dock = DockStyle.Fill;
            this.splitContainerTemplates.FixedPanel = FixedPanel.Panel1;
            this.splitContainerTemplates.Name = "splitContainerTemplates";
            this.splitContainerTemplates.Panel1.Controls.AddRange(new Control[] {
                this.btnSwitchTemplates, this.btnSTOpenTemplate, this.btnDeleteTemplate});
            this.splitContainerTemplates.Panel2.Controls.Add(this.splitContainerSwitchTemplates2);
            this.splitContainerTemplates.Size = new Size(986, 596);
            this.splitContainerTemplates.SplitterDistance = 230;
            // btnSwitchTemplates
            this.btnSwitchTemplates.Location = new Point(10, 10);
            this.btnSwitchTemplates.Name = "btnSwitchTemplates";
            this.btnSwitchTemplates.Size = new Size(180, 28);
            this.btnSwitchTemplates.Text = "Refresh Templates";
            this.btnSwitchTemplates.Click += new System.EventHandler(this.btnSwitchTemplates_Click);
            // btnSTOpenTemplate
            this.btnSTOpenTemplate.Location = new Point(10, 44);
            this.btnSTOpenTemplate.Name = "btnSTOpenTemplate";
            this.btnSTOpenTemplate.Size = new Size(180, 28);
            this.btnSTOpenTemplate.Text = "Open Selected Template";
            this.btnSTOpenTemplate.Click += new System.EventHandler(this.btnSTOpenTemplate_Click);
            // btnDeleteTemplate
            this.btnDeleteTemplate.Location = new Point(10, 78);
            this.btnDeleteTemplate.Name = "btnDeleteTemplate";
            this.btnDeleteTemplate.Size = new Size(180, 28);
            this.btnDeleteTemplate.Text = "Delete Selected Template";
            this.btnDeleteTemplate.Click += new System.EventHandler(this.btnDeleteTemplate_Click);
            // splitContainerSwitchTemplates2
            this.splitContainerSwitchTemplates2.Dock = DockStyle.Fill;
            this.splitContainerSwitchTemplates2.Name = "splitContainerSwitchTemplates2";
            this.splitContainerSwitchTemplates2.Panel1.Controls.Add(this.DGVSwitchTemplates);
            this.splitContainerSwitchTemplates2.Panel2.Controls.Add(this.txtSwitchTemplates);
            this.splitContainerSwitchTemplates2.Size = new Size(752, 596);
            this.splitContainerSwitchTemplates2.SplitterDistance = 380;
            // DGVSwitchTemplates
            this.DGVSwitchTemplates.AllowUserToAddRows = false;
            this.DGVSwitchTemplates.Dock = DockStyle.Fill;
            this.DGVSwitchTemplates.Name = "DGVSwitchTemplates";
            this.DGVSwitchTemplates.ReadOnly = true;
            this.DGVSwitchTemplates.CellContentDoubleClick += new DataGridViewCellEventHandler(this.DGVSwitchTemplates_CellContentDoubleClick);
            // txtSwitchTemplates
            this.txtSwitchTemplates.Dock = DockStyle.Fill;
            this.txtSwitchTemplates.Multiline = true;
            this.txtSwitchTemplates.Name = "txtSwitchTemplates";
            this.txtSwitchTemplates.ScrollBars = ScrollBars.Both;
            this.txtSwitchTemplates.WordWrap = false;
            // TPManagementUser
            this.TPManagementUser.Controls.Add(this.splitContainerManagementUser);
            this.TPManagementUser.Name = "TPManagementUser";
            this.TPManagementUser.Padding = new Padding(3);
            this.TPManagementUser.Text = "Management Users";
            // splitContainerManagementUser
            this.splitContainerManagementUser.Dock = DockStyle.Fill;
            this.splitContainerManagementUser.FixedPanel = FixedPanel.Panel1;
            this.splitContainerManagementUser.Name = "splitContainerManagementUser";
            this.splitContainerManagementUser.Panel1.Controls.AddRange(new Control[] {
                this.btnManagementUserRefresh, this.btnManagementUserNew, this.btnManagementUserEdit,
                this.btnDeleteManagementUser});
            this.splitContainerManagementUser.Panel2.Controls.Add(this.DGVManagementUser);
            this.splitContainerManagementUser.Size = new Size(986, 596);
            this.splitContainerManagementUser.SplitterDistance = 230;
            // btnManagementUserRefresh
            this.btnManagementUserRefresh.Location = new Point(10, 10);
            this.btnManagementUserRefresh.Name = "btnManagementUserRefresh";
            this.btnManagementUserRefresh.Size = new Size(180, 28);
            this.btnManagementUserRefresh.Text = "Refresh User Templates";
            this.btnManagementUserRefresh.Click += new System.EventHandler(this.btnManagementUserRefresh_Click);
            // btnManagementUserNew
            this.btnManagementUserNew.Location = new Point(10, 44);
            this.btnManagementUserNew.Name = "btnManagementUserNew";
            this.btnManagementUserNew.Size = new Size(180, 28);
            this.btnManagementUserNew.Text = "New User Template";
            this.btnManagementUserNew.Click += new System.EventHandler(this.btnManagementUserNew_Click);
            // btnManagementUserEdit
            this.btnManagementUserEdit.Location = new Point(10, 78);
            this.btnManagementUserEdit.Name = "btnManagementUserEdit";
            this.btnManagementUserEdit.Size = new Size(180, 28);
            this.btnManagementUserEdit.Text = "Edit User Template";
            this.btnManagementUserEdit.Click += new System.EventHandler(this.btnManagementUserEdit_Click);
            // btnDeleteManagementUser
            this.btnDeleteManagementUser.Location = new Point(10, 112);
            this.btnDeleteManagementUser.Name = "btnDeleteManagementUser";
            this.btnDeleteManagementUser.Size = new Size(180, 28);
            this.btnDeleteManagementUser.Text = "Delete User Template";
            this.btnDeleteManagementUser.Click += new System.EventHandler(this.btnDeleteManagementUser_Click);
            // DGVManagementUser
            this.DGVManagementUser.AllowUserToAddRows = false;
            this.DGVManagementUser.Dock = DockStyle.Fill;
            this.DGVManagementUser.Name = "DGVManagementUser";
            this.DGVManagementUser.ReadOnly = true;
            // TPValueMappings
            this.TPValueMappings.Controls.Add(this.splitContainerValueMapping);
            this.TPValueMappings.Name = "TPValueMappings";
            this.TPValueMappings.Padding = new Padding(3);
            this.TPValueMappings.Text = "Value Mappings";
            // splitContainerValueMapping
            this.splitContainerValueMapping.Dock = DockStyle.Fill;
            this.splitContainerValueMapping.FixedPanel = FixedPanel.Panel1;
            this.splitContainerValueMapping.Name = "splitContainerValueMapping";
            this.splitContainerValueMapping.Panel1.Controls.AddRange(new Control[] {
                this.label9, this.CBvaluemappingswitchtemplate, this.btnValueMappingsRefresh,
                this.btnValueMappingNew, this.btnValueMappingSave, this.btnValueMappingDelete,
                this.btnValueMappingExport, this.btnValueMappingImport, this.VMprogressBar_Import,
                this.btnValueMappingOpenLastLog});
            this.splitContainerValueMapping.Panel2.Controls.Add(this.splitContainerValueMappingData);
            this.splitContainerValueMapping.Size = new Size(986, 596);
            this.splitContainerValueMapping.SplitterDistance = 260;
            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new Point(10, 10);
            this.label9.Name = "label9";
            this.label9.Text = "Switch template:";
            // CBvaluemappingswitchtemplate
            this.CBvaluemappingswitchtemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBvaluemappingswitchtemplate.Location = new Point(10, 28);
            this.CBvaluemappingswitchtemplate.Name = "CBvaluemappingswitchtemplate";
            this.CBvaluemappingswitchtemplate.Size = new Size(200, 21);
            // btnValueMappingsRefresh
            this.btnValueMappingsRefresh.Location = new Point(10, 60);
            this.btnValueMappingsRefresh.Name = "btnValueMappingsRefresh";
            this.btnValueMappingsRefresh.Size = new Size(200, 28);
            this.btnValueMappingsRefresh.Text = "Load Value Mappings";
            this.btnValueMappingsRefresh.Click += new System.EventHandler(this.btnValueMappingsRefresh_Click);
            // btnValueMappingNew
            this.btnValueMappingNew.Location = new Point(10, 94);
            this.btnValueMappingNew.Name = "btnValueMappingNew";
            this.btnValueMappingNew.Size = new Size(200, 28);
            this.btnValueMappingNew.Text = "New Value Mapping";
            this.btnValueMappingNew.Click += new System.EventHandler(this.btnValueMappingNew_Click);
            // btnValueMappingSave
            this.btnValueMappingSave.Location = new Point(10, 128);
            this.btnValueMappingSave.Name = "btnValueMappingSave";
            this.btnValueMappingSave.Size = new Size(200, 28);
            this.btnValueMappingSave.Text = "Save Value Mappings";
            this.btnValueMappingSave.Click += new System.EventHandler(this.btnValueMappingSave_Click);
            // btnValueMappingDelete
            this.btnValueMappingDelete.Location = new Point(10, 162);
            this.btnValueMappingDelete.Name = "btnValueMappingDelete";
            this.btnValueMappingDelete.Size = new Size(200, 28);
            this.btnValueMappingDelete.Text = "Delete Selected Mapping";
            this.btnValueMappingDelete.Click += new System.EventHandler(this.btnValueMappingDelete_Click);
            // btnValueMappingExport
            this.btnValueMappingExport.Location = new Point(10, 196);
            this.btnValueMappingExport.Name = "btnValueMappingExport";
            this.btnValueMappingExport.Size = new Size(200, 28);
            this.btnValueMappingExport.Text = "Export Mappings to CSV";
            this.btnValueMappingExport.Click += new System.EventHandler(this.btnValueMappingExport_Click);
            // btnValueMappingImport
            this.btnValueMappingImport.Location = new Point(10, 230);
            this.btnValueMappingImport.Name = "btnValueMappingImport";
            this.btnValueMappingImport.Size = new Size(200, 28);
            this.btnValueMappingImport.Text = "Import Mappings from CSV";
            this.btnValueMappingImport.Click += new System.EventHandler(this.btnValueMappingImport_Click);
            // VMprogressBar_Import
            this.VMprogressBar_Import.Location = new Point(10, 264);
            this.VMprogressBar_Import.Name = "VMprogressBar_Import";
            this.VMprogressBar_Import.Size = new Size(200, 20);
            // btnValueMappingOpenLastLog
            this.btnValueMappingOpenLastLog.Location = new Point(10, 290);
            this.btnValueMappingOpenLastLog.Name = "btnValueMappingOpenLastLog";
            this.btnValueMappingOpenLastLog.Size = new Size(200, 28);
            this.btnValueMappingOpenLastLog.Text = "Open Last Import Log";
            this.btnValueMappingOpenLastLog.Click += new System.EventHandler(this.btnValueMappingOpenLastLog_Click);
            // splitContainerValueMappingData
            this.splitContainerValueMappingData.Dock = DockStyle.Fill;
            this.splitContainerValueMappingData.Name = "splitContainerValueMappingData";
            this.splitContainerValueMappingData.Orientation = Orientation.Horizontal;
            this.splitContainerValueMappingData.Panel1.Controls.Add(this.DGVValueMapping);
            this.splitContainerValueMappingData.Panel2.Controls.Add(this.txtValueMappingsDebug);
            this.splitContainerValueMappingData.Size = new Size(722, 596);
            this.splitContainerValueMappingData.SplitterDistance = 400;
            // DGVValueMapping
            this.DGVValueMapping.AllowUserToAddRows = false;
            this.DGVValueMapping.Dock = DockStyle.Fill;
            this.DGVValueMapping.Name = "DGVValueMapping";
            // txtValueMappingsDebug
            this.txtValueMappingsDebug.Dock = DockStyle.Fill;
            this.txtValueMappingsDebug.Multiline = true;
            this.txtValueMappingsDebug.Name = "txtValueMappingsDebug";
            this.txtValueMappingsDebug.ScrollBars = ScrollBars.Both;
            // TPDebug
            this.TPDebug.Controls.Add(this.splitContainerDebug);
            this.TPDebug.Name = "TPDebug";
            this.TPDebug.Padding = new Padding(3);
            this.TPDebug.Text = "Debug";
            // splitContainerDebug
            this.splitContainerDebug.Dock = DockStyle.Fill;
            this.splitContainerDebug.FixedPanel = FixedPanel.Panel1;
            this.splitContainerDebug.Name = "splitContainerDebug";
            this.splitContainerDebug.Orientation = Orientation.Horizontal;
            this.splitContainerDebug.Panel1.Controls.AddRange(new Control[] {
                this.lblDebugLog, this.btnDebugOpenLogFolder, this.btnDebugOpenLogSPT, this.label6,
                this.txtResultCode});
            this.splitContainerDebug.Panel2.Controls.AddRange(new Control[] {
                this.txtResults, this.label5});
            this.splitContainerDebug.Size = new Size(986, 596);
            this.splitContainerDebug.SplitterDistance = 50;
            // lblDebugLog
            this.lblDebugLog.AutoSize = true;
            this.lblDebugLog.Location = new Point(10, 17);
            this.lblDebugLog.Name = "lblDebugLog";
            this.lblDebugLog.Text = "Log files:";
            // btnDebugOpenLogFolder
            this.btnDebugOpenLogFolder.Location = new Point(80, 10);
            this.btnDebugOpenLogFolder.Name = "btnDebugOpenLogFolder";
            this.btnDebugOpenLogFolder.Size = new Size(150, 28);
            this.btnDebugOpenLogFolder.Text = "Open Log Folder";
            this.btnDebugOpenLogFolder.Click += new System.EventHandler(this.btnDebugOpenLogFolder_Click);
            // btnDebugOpenLogSPT
            this.btnDebugOpenLogSPT.Location = new Point(240, 10);
            this.btnDebugOpenLogSPT.Name = "btnDebugOpenLogSPT";
            this.btnDebugOpenLogSPT.Size = new Size(150, 28);
            this.btnDebugOpenLogSPT.Text = "Open SPT.log";
            this.btnDebugOpenLogSPT.Click += new System.EventHandler(this.btnDebugOpenLogSPT_Click);
            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new Point(420, 17);
            this.label6.Name = "label6";
            this.label6.Text = "Result code:";
            // txtResultCode
            this.txtResultCode.Location = new Point(500, 14);
            this.txtResultCode.Name = "txtResultCode";
            this.txtResultCode.Size = new Size(100, 20);
            // label5
            this.label5.Dock = DockStyle.Top;
            this.label5.Name = "label5";
            this.label5.Text = "Raw answer of the last call:";
            // txtResults
            this.txtResults.Dock = DockStyle.Fill;
            this.txtResults.Multiline = true;
            this.txtResults.Name = "txtResults";
            this.txtResults.ScrollBars = ScrollBars.Both;
            // statusStrip1
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new Point(0, 628);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1000, 22);
            // toolStripStatusLabel
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Text = "Not Connected";
            // Form1
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 650);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new Size(900, 600);
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "HTTP Web Call Application";
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.TPSettings.ResumeLayout(false);
            this.TPSettings.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.TPDevices.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerDevices)).EndInit();
            this.splitContainerDevices.ResumeLayout(false);
            ((ISupportInitialize)(this.DGVDevices)).EndInit();
            this.TPProvisioning.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerProvisioning)).EndInit();
            this.splitContainerProvisioning.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerProvisioningData)).EndInit();
            this.splitContainerProvisioningData.ResumeLayout(false);
            ((ISupportInitialize)(this.DGVProvisioning)).EndInit();
            this.TPSwitchTemplates.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerTemplates)).EndInit();
            this.splitContainerTemplates.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerSwitchTemplates2)).EndInit();
            this.splitContainerSwitchTemplates2.ResumeLayout(false);
            ((ISupportInitialize)(this.DGVSwitchTemplates)).EndInit();
            this.TPManagementUser.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerManagementUser)).EndInit();
            this.splitContainerManagementUser.ResumeLayout(false);
            ((ISupportInitialize)(this.DGVManagementUser)).EndInit();
            this.TPValueMappings.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerValueMapping)).EndInit();
            this.splitContainerValueMapping.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerValueMappingData)).EndInit();
            this.splitContainerValueMappingData.ResumeLayout(false);
            ((ISupportInitialize)(this.DGVValueMapping)).EndInit();
            this.TPDebug.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainerDebug)).EndInit();
            this.splitContainerDebug.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
