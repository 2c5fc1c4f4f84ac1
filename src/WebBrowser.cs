using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    /// <summary>
    /// Shows the server's web page url + urlsuffix and signs in with username and password once
    /// the page has loaded. Set all four before showing it.
    /// </summary>
    public class webbrowser : Form
    {
        private ChromiumWebBrowser browser;

        public string url { get; set; }
        public string urlsuffix { get; set; }
        public string username { get; set; }
        public string password { get; set; }

        private System.ComponentModel.IContainer components = null;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public webbrowser()
        {
            InitializeComponent();
        }

        private void webbrowser_Load(object sender, EventArgs e)
        {
            // The address is known only once the caller has set it, so the browser is made here.
            log.Info("Open web page " + url + urlsuffix);
            browser = new ChromiumWebBrowser(url + urlsuffix);
            browser.Dock = DockStyle.Fill;
            browser.FrameLoadEnd += browser_FrameLoadEnd;
            this.Controls.Add(browser);
        }

        private void browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // Fills the sign-in form where the page shows one; pages without a password field
            // are left as they are.
            browser.ExecuteScriptAsync("(function (u, p) { var pw = document.querySelector('input[type=password]'); if (!pw) return;"
                + " var user = pw.form.querySelector('input[type=text], input[type=email], input:not([type])');"
                + " if (user) user.value = u; pw.value = p;"
                + " ['input', 'change'].forEach(function (n) { if (user) user.dispatchEvent(new Event(n)); pw.dispatchEvent(new Event(n)); });"
                + " var submit = pw.form.querySelector('[type=submit]'); if (submit) submit.click(); else pw.form.submit(); })("
                + JsonConvert.ToString(username) + ", " + JsonConvert.ToString(password) + ");");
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
            this.SuspendLayout();
            // 
            // webbrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Name = "webbrowser";
            this.Text = "Web Browser";
            this.Load += new EventHandler(this.webbrowser_Load);
            this.ResumeLayout(false);
        }
    }
}
