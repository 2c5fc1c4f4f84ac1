using System.Net.Http;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CefSharp;
using log4net;
using log4net.Config;
using Newtonsoft.Json;

namespace HTTPWebCallApplication
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// One client is shared by every form instance and call, so default headers or timeouts set
		/// on it affect all requests.
		/// </summary>
		private static System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();

		/// <summary>
		/// The logger is named after the declaring type, so log4net configuration for this form's
		/// namespace applies here.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public class HTTPResults
		{
			public string result
			{
				get;
				set;
			}

			public string reasonPhrase
			{
				get;
				set;
			}

			public System.Net.Http.Headers.HttpResponseHeaders headers
			{
				get;
				set;
			}

			public System.Net.HttpStatusCode code
			{
				get;
				set;
			}

			public string errorMessage
			{
				get;
				set;
			}
		}

		public class HTTPResultMessage
		{
			/// <summary>
			/// Typed as dynamic, so member access on the response is resolved only at run time.
			/// </summary>
			public dynamic response
			{
				get;
				set;
			}

			public string code
			{
				get;
				set;
			}

			public string status
			{
				get;
				set;
			}
		}

		private class XMLProvisioningRules
		{
			private string instanceid;

			private string serialnumber;

			private string template;

			private string mgttemplate;

			/// <summary>
			/// Each call overwrites all four values at once, including with null.
			/// </summary>
			public void SetInfo(string instanceid, string serialnumber, string template, string mgttemplate)
			{
				this.instanceid = instanceid;
				this.serialnumber = serialnumber;
				this.template = template;
				this.mgttemplate = mgttemplate;
			}
		}
	}
}
