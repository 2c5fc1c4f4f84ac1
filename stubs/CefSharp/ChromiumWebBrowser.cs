// Stand-in for the CefSharp browser control, which NuGet does not serve here and whose native
// browser does not run under Mono. It renders no page: it shows the address it was asked to load
// and the scripts it was asked to run, and reports the page as loaded once it is on screen.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CefSharp
{
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this WinForms.ChromiumWebBrowser browser, string script)
        {
            browser.Scripts.Add(script);
            browser.Text = browser.Address + Environment.NewLine + string.Join(Environment.NewLine, browser.Scripts);
            browser.Invalidate();
        }
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        public ChromiumWebBrowser(string address)
        {
            Address = address;
            Text = address;
        }

        public string Address { get; }
        public List<string> Scripts { get; } = new List<string>();
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)(() => FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(Address))));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
