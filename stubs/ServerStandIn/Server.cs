// Stands in for the management server's REST API so the client can be run and tested without it.
// It is not that server: it answers only the calls of the contract (api.md), from memory.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServerStandIn;

/// <summary>
/// Answers the contract's calls over HttpListener. The state is the data file's JSON, held by this
/// instance and edited in place; every request runs under one lock.
/// </summary>
public sealed class Server : IDisposable
{
    private static readonly Regex VariablePattern = new Regex(@"\{\{\s*([^{}\s]+)\s*\}\}");

    // These words under api/provisioning/template/ name calls, never a template.
    private static readonly string[] FixedTemplatePaths = { "rule", "switch", "variables", "valuemappings" };

    private readonly HttpListener listener = new HttpListener();
    private readonly object sync = new object();
    private readonly HashSet<string> tokens = new HashSet<string>();
    private readonly JObject data;

    /// <summary>Raised with "METHOD path" for every request, before it is answered.</summary>
    public event Action<string> Requested;

    /// <summary>Loads the seed: users, devices, switchTemplates, mgmtUsersTemplates, valueMappings, rules.</summary>
    public Server(string dataFile)
    {
        data = JObject.Parse(File.ReadAllText(dataFile));
    }

    /// <summary>Starts listening on prefix (e.g. "http://127.0.0.1:5123/") and returns at once.</summary>
    public void Start(string prefix)
    {
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(Listen) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Close();
    }

    private void Listen()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
                return; // the listener was closed
            }
            ThreadPool.QueueUserWorkItem(_ => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        Reply reply;
        try
        {
            reply = Answer(context.Request);
        }
        catch (Exception e)
        {
            reply = Failure(500, "server.error", "The request failed: " + e.Message);
        }

        try
        {
            byte[] bytes = Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
            context.Response.StatusCode = reply.StatusCode;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        catch (Exception)
        {
            // The caller has gone away; there is no one left to answer.
        }
    }

    private Reply Answer(HttpListenerRequest request)
    {
        string[] path = request.RawUrl.Split('?')[0].Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
        string route = request.HttpMethod + " " + string.Join("/", path);
        Requested?.Invoke(route);
        string templateName = request.QueryString["templateName"];
        string authorization = request.Headers["Authorization"] ?? "";
        string token = authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7).Trim() : "";
        string body;
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
        {
            body = reader.ReadToEnd();
        }

        lock (sync)
        {
            if (route == "POST api/login") return Login(body);
            if (!tokens.Contains(token)) return Failure(401, "auth.token.invalid", "Missing, unknown or logged-out access token");

            switch (route)
            {
                case "GET api/logout":
                    tokens.Remove(token);
                    return Success(200, "Logged out");
                case "GET api/devices":
                    return Ok(new JObject { ["response"] = new JArray(Items("devices").Select(DiscoveryDevice)) });
                case "POST api/inventory/license/devices":
                    return LicensedDevices(body);
                case "GET api/provisioning/template":
                    return Ok(ResponseData(List("switchTemplates").DeepClone()));
                case "PUT api/provisioning/template/switch":
                    return PutSwitchTemplate(body);
                case "DELETE api/provisioning/template/switch":
                    return DeleteByName(body, "switchTemplates", "Template");
                case "GET api/provisioning/template/variables":
                    return Variables(templateName);
                case "GET api/provisioning/template/rule":
                    return Ok(ResponseData(List("rules").DeepClone()));
                case "POST api/provisioning/template/rule":
                    return WriteRule(body, false);
                case "PUT api/provisioning/template/rule":
                    return WriteRule(body, true);
                case "GET api/provisioning/mgmtuserstemplate":
                    return Ok(DataResponse(List("mgmtUsersTemplates").DeepClone()));
                case "POST api/provisioning/mgmtuserstemplate":
                    return WriteMgmtUsersTemplate(body, false);
                case "PUT api/provisioning/mgmtuserstemplate":
                    return WriteMgmtUsersTemplate(body, true);
                case "DELETE api/provisioning/mgmtuserstemplate":
                    return DeleteByName(body, "mgmtUsersTemplates", "Management user template");
                case "GET api/provisioning/template/valuemappings":
                    var names = Items("valueMappings").Where(m => (string)m["templateName"] == templateName).Select(m => m["name"]);
                    return Ok(DataResponse(new JArray(names)));
                case "POST api/provisioning/valuemapping":
                    return WriteValueMapping(body, false);
                case "PUT api/provisioning/valuemapping":
                    return WriteValueMapping(body, true);
                case "DELETE api/provisioning/valuemapping":
                    return DeleteValueMappings(body);
            }
            return NamedItem(request.HttpMethod, path) ?? Failure(404, "call.unknown", "No such call: " + route);
        }
    }

    private Reply Login(string body)
    {
        if (Parse(body) is not JObject login) return Malformed(400);
        string userName = Text(login, "userName");
        string password = Text(login, "password");
        if (!Items("users").Any(u => (string)u["userName"] == userName && (string)u["password"] == password))
            return Failure(401, "auth.failed", "Wrong user name or password");

        string token = Guid.NewGuid().ToString("N");
        tokens.Add(token);
        return Ok(new JObject { ["accessToken"] = token });
    }

    /// <summary>GET of one switch template, management user template or value mapping by name.</summary>
    private Reply NamedItem(string method, string[] path)
    {
        if (method != "GET" || path.Length != 4 || path[0] != "api" || path[1] != "provisioning") return null;
        string name = path[3];
        switch (path[2])
        {
            case "template" when !FixedTemplatePaths.Contains(name):
                JObject template = Find("switchTemplates", name);
                return template == null ? NotFound("Template", name) : Ok(ResponseData(template.DeepClone()));
            case "mgmtuserstemplate":
                JObject users = Find("mgmtUsersTemplates", name);
                return users == null ? NotFound("Management user template", name) : Ok(ResponseData(users.DeepClone()));
            case "valuemapping":
                return Ok(DataResponse(Find("valueMappings", name)?.DeepClone() ?? new JObject()));
        }
        return null;
    }

    private static JObject DiscoveryDevice(JObject device) => new JObject
    {
        ["status"] = device["status"],
        ["licenseType"] = device["category"],
        ["version"] = device["version"],
        ["others"] = new JObject
        {
            ["ChassisName"] = device["modelName"],
            ["serialNumber"] = new JArray(new JObject { ["chassisSerialNumber"] = device["serialNumber"] }),
        },
    };

    private Reply LicensedDevices(string body)
    {
        if ((Parse(body) as JObject)?["DeviceListForChoosingLicense"] is not JObject) return Malformed(400);
        var devices = Items("devices").Select(d => new JObject
        {
            ["modelName"] = d["modelName"],
            ["serialNumber"] = d["serialNumber"],
            ["deviceStatus"] = d["status"],
            ["deviceCategory"] = d["category"],
            ["currentSwVer"] = d["version"],
        });
        return Ok(new JObject { ["response"] = new JObject { ["licensedList"] = new JArray(devices) } });
    }

    private Reply PutSwitchTemplate(string body)
    {
        if (Parse(body) is not JObject request) return Malformed(500);
        string name = Text(request, "name");
        string commandString = Text(request, "commandString");
        if (string.IsNullOrEmpty(name) || commandString == null)
            return Failure(500, "template.invalid", "A switch template needs a name and a commandString");
        JObject template = Find("switchTemplates", name);
        if (template == null) return NotFound("Template", name, 500);

        template["commandString"] = commandString;
        return Success(200, "Template " + name + " saved");
    }

    private Reply Variables(string templateName)
    {
        string commandString = (string)Find("switchTemplates", templateName)?["commandString"] ?? "";
        var names = VariablePattern.Matches(commandString).Cast<Match>().Select(m => m.Groups[1].Value).Distinct();
        return Ok(ResponseData(new JArray(names)));
    }

    /// <summary>POST creates a rule; PUT changes the rule named by instanceid.</summary>
    private Reply WriteRule(string body, bool update)
    {
        if (Parse(body) is not JObject request) return Malformed(500);
        string serial = Text(request, "serialOrMac");
        string templateName = Text(request, "provisioningTemplate") ?? "";
        string mgmtUsersTemplate = Text(request, "mgmtUsersTemplate") ?? "";
        string instanceId = update ? Text(request, "instanceid") : Guid.NewGuid().ToString();
        JObject rule = Items("rules").FirstOrDefault(r => (string)r["instanceid"] == instanceId);
        if (update && rule == null) return Failure(500, "rule.not.found", "Rule " + instanceId + " does not exist");
        if (string.IsNullOrEmpty(serial)) return Failure(500, "rule.serial.empty", "The serial number or MAC is empty");
        if (Items("rules").Any(r => (string)r["serialOrMac"] == serial && r != rule))
            return Failure(500, "rule.serial.exists", "Serial " + serial + " already has a rule");
        if (templateName != "" && Find("switchTemplates", templateName) == null)
            return NotFound("Template", templateName, 500);
        if (mgmtUsersTemplate != "" && Find("mgmtUsersTemplates", mgmtUsersTemplate) == null)
            return NotFound("Management user template", mgmtUsersTemplate, 500);

        if (rule == null)
        {
            rule = new JObject { ["instanceid"] = instanceId, ["status"] = "PENDING" };
            List("rules").Add(rule);
        }
        rule["serialOrMac"] = serial;
        rule["provisioningTemplate"] = templateName;
        rule["valueMapping"] = Text(request, "valueMapping") ?? "";
        rule["mgmtUsersTemplate"] = mgmtUsersTemplate;
        return Success(200, "Rule " + instanceId + (update ? " updated" : " created") + " for " + serial);
    }

    /// <summary>POST adds a template under a new name; PUT replaces the one of that name.</summary>
    private Reply WriteMgmtUsersTemplate(string body, bool update)
    {
        if (Parse(body) is not JObject template) return Malformed(500);
        string name = Text(template, "name");
        if (string.IsNullOrEmpty(name) || template["snmpProfile"] is not JObject || template["ftpCLIProfile"] is not JObject)
            return Failure(500, "mgmtuserstemplate.invalid", "A management user template needs a name, an snmpProfile and an ftpCLIProfile");
        JObject existing = Find("mgmtUsersTemplates", name);
        if (update && existing == null) return NotFound("Management user template", name, 500);
        if (!update && existing != null) return Failure(500, "name.exists", "Management user template " + name + " already exists");

        if (update)
        {
            existing.Replace(template);
            return Success(200, "Management user template " + name + " updated");
        }
        List("mgmtUsersTemplates").Add(template);
        return Success(200, "Management user template " + name + " created");
    }

    /// <summary>POST adds a value mapping under a new name; PUT replaces the one of that name.</summary>
    private Reply WriteValueMapping(string body, bool update)
    {
        if (Parse(body) is not JObject request) return Malformed(500);
        string name = Text(request, "name");
        string templateName = Text(request, "templateName");
        if (string.IsNullOrEmpty(name) || request["valueMapping"] is not JObject values)
            return Failure(500, "valuemapping.invalid", "A value mapping needs a name and a valueMapping object");
        JObject existing = Find("valueMappings", name);
        if (update && existing == null) return NotFound("Value mapping", name, 500);
        if (!update && existing != null) return Failure(500, "name.exists", "Value mapping " + name + " already exists");
        if (Find("switchTemplates", templateName) == null) return NotFound("Template", templateName, 500);

        var mapping = new JObject { ["name"] = name, ["templateName"] = templateName, ["valueMapping"] = values };
        if (update)
        {
            existing.Replace(mapping);
            return Success(200, "Value mapping " + name + " updated");
        }
        List("valueMappings").Add(mapping);
        return Success(201, "Value mapping " + name + " created");
    }

    /// <summary>Deletes every named item, or none when the body is bad (400) or a name is unknown (404).</summary>
    private Reply DeleteByName(string body, string list, string kind)
    {
        List<string> names = ReadNames(body);
        if (names == null) return Malformed(400);
        string missing = names.FirstOrDefault(n => Find(list, n) == null);
        if (missing != null) return NotFound(kind, missing);

        Remove(list, names);
        return Success(200, kind + " " + string.Join(", ", names) + " deleted");
    }

    /// <summary>This call answers HTTP 200 either way, with its own small body.</summary>
    private Reply DeleteValueMappings(string body)
    {
        List<string> names = ReadNames(body);
        string failure = names == null ? "request.invalid"
            : names.Any(n => Find("valueMappings", n) == null) ? "valuemapping.not.found"
            : null;
        if (failure != null)
        {
            var message = new JObject { ["message"] = new JObject { ["code"] = failure } };
            return Ok(new JObject { ["statusCode"] = "500", ["status"] = "FAILURE", ["response"] = message });
        }

        Remove("valueMappings", names);
        return Ok(new JObject { ["statusCode"] = "200", ["status"] = "SUCCESS" });
    }

    private JArray List(string key) => (JArray)data[key];

    private IEnumerable<JObject> Items(string key) => List(key).Children<JObject>();

    private JObject Find(string key, string name) => Items(key).FirstOrDefault(o => (string)o["name"] == name);

    private void Remove(string key, List<string> names) =>
        Items(key).Where(o => names.Contains((string)o["name"])).ToList().ForEach(o => o.Remove());

    private static JObject ResponseData(JToken data) => new JObject { ["response"] = new JObject { ["data"] = data } };

    private static JObject DataResponse(JToken response) => new JObject { ["data"] = new JObject { ["response"] = response } };

    private static Reply Ok(JToken body) => new Reply(200, body);

    /// <summary>The write result of a call that did what was asked.</summary>
    private static Reply Success(int statusCode, string message) => new Reply(statusCode, WriteResult(statusCode, "SUCCESS", message));

    /// <summary>The write result of a call that changed nothing; errorKey says why.</summary>
    private static Reply Failure(int statusCode, string errorKey, string message)
    {
        JObject body = WriteResult(statusCode, "FAILURE", message);
        body["errorResponse"] = new JObject { ["errorKey"] = errorKey, ["errorDescription"] = message };
        return new Reply(statusCode, body);
    }

    private static Reply NotFound(string kind, string name, int statusCode = 404) =>
        Failure(statusCode, "name.not.found", kind + " " + name + " does not exist");

    private static Reply Malformed(int statusCode) =>
        Failure(statusCode, "request.invalid", "The request body is not the expected JSON");

    private static JObject WriteResult(int statusCode, string status, string message) => new JObject
    {
        ["statusCode"] = statusCode.ToString(),
        ["status"] = status,
        ["response"] = new JObject
        {
            ["status"] = status,
            ["messageTranslated"] = new JObject { ["translated"] = message },
            ["translated"] = new JObject { ["statusTranslated"] = status, ["messageTranslated"] = message },
        },
    };

    /// <summary>The parsed body, or null when it is not JSON.</summary>
    private static JToken Parse(string body)
    {
        try
        {
            return JToken.Parse(body);
        }
        catch (JsonReaderException)
        {
            return null;
        }
    }

    /// <summary>The names of a DELETE body, a non-empty JSON array of strings; else null.</summary>
    private static List<string> ReadNames(string body)
    {
        if (Parse(body) is not JArray array || array.Count == 0 || array.Any(n => n.Type != JTokenType.String)) return null;
        return array.Select(n => (string)n).ToList();
    }

    /// <summary>The string value of a property, or null when it is missing or not a string.</summary>
    private static string Text(JObject o, string name) => o[name]?.Type == JTokenType.String ? (string)o[name] : null;

    private sealed class Reply
    {
        public Reply(int statusCode, JToken body)
        {
            StatusCode = statusCode;
            Body = body;
        }

        public int StatusCode { get; }
        public JToken Body { get; }
    }
}
