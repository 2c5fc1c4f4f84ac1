using System;
using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// One client is shared by every form instance and call, so default headers or timeouts set
		/// on it affect all requests.
		/// </summary>
		private static HttpClient client = new HttpClient();

		/// <summary>
		/// The logger is named after the declaring type, so log4net configuration for this form's
		/// namespace applies here.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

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

			/// <summary>
			/// Reads a write result from statusCode and response.translated. Throws when there was
			/// no answer, or the body is not JSON or lacks these paths.
			/// </summary>
			private static HTTPResultMessage Parse(HTTPResults result)
			{
				dynamic JSONObject = JToken.Parse(result.result);
				HTTPResultMessage result_message = new HTTPResultMessage();
				result_message.code = JSONObject.statusCode;
				result_message.status = JSONObject.response.translated.statusTranslated;
				result_message.response = JSONObject.response.translated.messageTranslated;
				return result_message;
			}

			/// <summary>
			/// Reads a write result for the imports: no answer, or a body that Parse cannot read,
			/// gives the status FAILURE with the error as the response.
			/// </summary>
			public static HTTPResultMessage Read(HTTPResults result)
			{
				try
				{
					return Parse(result);
				}
				catch (Exception ex)
				{
					HTTPResultMessage result_message = new HTTPResultMessage();
					result_message.status = "FAILURE";
					result_message.response = result.errorMessage ?? ex.Message;
					return result_message;
				}
			}

			/// <summary>
			/// Shows a write result under the given caption and tells whether the status was
			/// SUCCESS. The dialogs use it to decide whether to close.
			/// </summary>
			public static bool Show(HTTPResults result, string caption)
			{
				try
				{
					HTTPResultMessage result_message = Parse(result);
					bool success = result_message.status == "SUCCESS";
					MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status + "\r\n" + result_message.response, caption, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Error);
					return success;
				}
				catch (Exception ex)
				{
					log.Error("Error while reading the write result. " + ex.Message);
					MessageBox.Show("Something went wrong. \nResult code: " + result.code + " | " + (result.errorMessage ?? result.result), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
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
