// Stands in for the QuickBooks Online accounting service and its sign-in pages, on 127.0.0.1 only:
// the query language (SELECT * / COUNT(*) FROM an entity, WHERE, STARTPOSITION, MAXRESULTS), the
// TrialBalance, CustomerBalance and VendorBalance reports, attachment downloads, and the OAuth2
// authorize/token exchange, all answered from the sample company file company.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuickBooksStandIn
{
    public class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9101;
            new StandInServer(port, args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "company.json")).Start();
            Console.WriteLine($"QuickBooks stand-in listening on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class StandInServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _company;
        private readonly string _realmId;
        /// <summary>
        /// Tokens from company.json and each one that Token issues stay valid until the process
        /// stops; nothing here expires them after expires_in seconds, as the real service does.
        /// </summary>
        private readonly HashSet<string> _accessTokens;
        private readonly Dictionary<string, string> _codes = new Dictionary<string, string>();

        public StandInServer(int port, string companyFile)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _company = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(companyFile), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            _realmId = (string)_company["realmId"];
            _accessTokens = new HashSet<string>(_company["accessTokens"].Values<string>());
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                // Requests are answered one at a time, so the token and code stores need no lock.
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => _listener.Close();

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            try
            {
                if (path[0] == "connect") Authorize(context);
                else if (path[0] == "oauth2") Send(context, 200, Token(request));
                else if (path[0] == "download" && path.Length == 3 && path[1] == _realmId)
                {
                    var attachable = Entity("Attachable").Children<JObject>().FirstOrDefault(a => (string)a["Id"] == path[2]);
                    if (attachable == null) Send(context, 404, Fault("No such attachment"));
                    else Send(context, 200, Encoding.UTF8.GetBytes((string)attachable["Content"] ?? string.Empty), "application/octet-stream");
                }
                else if (path.Length >= 4 && path[0] == "v3" && path[1] == "company")
                {
                    string auth = request.Headers["Authorization"] ?? string.Empty;
                    if (path[2] != _realmId || !auth.StartsWith("Bearer ") || !_accessTokens.Contains(auth.Substring(7))) Send(context, 401, Fault("AuthenticationFailed"));
                    else if (path[3] == "query") Send(context, 200, Query(request.QueryString["query"], request.Url.GetLeftPart(UriPartial.Authority)));
                    else if (path[3] == "reports" && path.Length == 5) Send(context, 200, Report(path[4], request.QueryString));
                    else Send(context, 404, Fault("Unknown resource"));
                }
                else Send(context, 404, Fault("Unknown resource"));
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                Send(context, 400, path[0] == "oauth2" ? new JObject { ["error"] = ex.Message } : Fault(ex.Message));
            }
        }

        private void Authorize(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            string redirect = query["redirect_uri"];
            if (Client(query["client_id"]) == null || string.IsNullOrEmpty(redirect)) { Send(context, 400, Fault("invalid_client")); return; }
            // Sign-in is granted at once: the code goes back to the callback address.
            string code = Guid.NewGuid().ToString("N");
            _codes[code] = query["client_id"];
            context.Response.Redirect(redirect + (redirect.Contains("?") ? "&" : "?") + $"code={code}&state={Uri.EscapeDataString(query["state"] ?? "")}&realmId={_realmId}");
            context.Response.Close();
        }

        private JObject Token(HttpListenerRequest request)
        {
            string[] basic = Encoding.UTF8.GetString(Convert.FromBase64String((request.Headers["Authorization"] ?? "Basic ").Substring(6))).Split(new[] { ':' }, 2);
            // Read without System.Web, which under Mono replaces the host process's configuration.
            var form = new System.Collections.Specialized.NameValueCollection();
            foreach (var pair in new StreamReader(request.InputStream).ReadToEnd().Split('&').Select(p => p.Split(new[] { '=' }, 2)))
                form.Add(WebUtility.UrlDecode(pair[0]), pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : null);
            var client = Client(basic[0]);
            if (client == null || basic.Length < 2 || (string)client["clientSecret"] != basic[1]) throw new ArgumentException("invalid_client");
            // A code is good for one exchange, and only by the client it was given to.
            if (form["grant_type"] != "authorization_code" || form["code"] == null || !_codes.TryGetValue(form["code"], out string owner) || owner != basic[0]) throw new ArgumentException("invalid_grant");
            _codes.Remove(form["code"]);
            string accessToken = Guid.NewGuid().ToString("N");
            _accessTokens.Add(accessToken);
            return new JObject { ["access_token"] = accessToken, ["refresh_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "bearer", ["expires_in"] = 3600 };
        }

        private JObject Query(string text, string authority)
        {
            // ORDERBY, IN, LIKE and column lists fail here with a 400 fault, though the real query
            // language accepts them, and MAXRESULTS has no 1000 cap.
            var m = Regex.Match(text ?? string.Empty, @"^\s*SELECT\s+(\*|COUNT\(\*\))\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?(?:\s+STARTPOSITION\s+(\d+))?(?:\s+MAXRESULTS\s+(\d+))?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new FormatException("Unsupported query: " + text);
            var entity = ((JObject)_company["entities"]).Properties().FirstOrDefault(p => p.Name.Equals(m.Groups[2].Value, StringComparison.OrdinalIgnoreCase))
                ?? throw new FormatException("Unknown entity: " + m.Groups[2].Value);
            var conditions = m.Groups[3].Success ? Regex.Split(m.Groups[3].Value, @"\s+AND\s+", RegexOptions.IgnoreCase) : new string[0];
            var rows = entity.Value.Children<JObject>().Where(row => conditions.All(c => Matches(row, c))).ToList();
            if (m.Groups[1].Value != "*") return new JObject { ["QueryResponse"] = new JObject { ["totalCount"] = rows.Count } };

            int start = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 1, max = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 100;
            var page = rows.Skip(start - 1).Take(max).Select(row => (JObject)row.DeepClone()).ToList();
            foreach (var row in page.Where(r => r["Content"] != null))
            {
                // Attachments are published with a download address instead of their content.
                row.Remove("Content");
                row["TempDownloadUri"] = $"{authority}/download/{_realmId}/{row["Id"]}";
                row["FileAccessUri"] = $"/v3/company/{_realmId}/download/{row["Id"]}";
            }
            var response = new JObject { ["startPosition"] = start, ["maxResults"] = page.Count };
            if (page.Any()) response[entity.Name] = new JArray(page);
            return new JObject { ["QueryResponse"] = response };
        }

        private static bool Matches(JObject row, string condition)
        {
            var m = Regex.Match(condition, @"^\s*([\w.]+)\s*(>=|<=|=|>|<)\s*'([^']*)'\s*$");
            if (!m.Success) throw new FormatException("Unsupported condition: " + condition);
            // Dates are ISO text, so comparing the text compares the dates.
            int compare = string.CompareOrdinal((string)row.SelectToken(m.Groups[1].Value), m.Groups[3].Value);
            switch (m.Groups[2].Value)
            {
                case ">=": return compare >= 0;
                case "<=": return compare <= 0;
                case ">": return compare > 0;
                case "<": return compare < 0;
                default: return compare == 0;
            }
        }

        private JObject Report(string name, System.Collections.Specialized.NameValueCollection query)
        {
            var rows = new JArray();
            if (name == "TrialBalance")
            {
                // Each account's debits less credits from the journal entries dated in the range.
                string from = query["start_date"] ?? string.Empty, to = query["end_date"] ?? "9999";
                var lines = Entity("JournalEntry").Children<JObject>()
                    .Where(e => string.CompareOrdinal((string)e["TxnDate"], from) >= 0 && string.CompareOrdinal((string)e["TxnDate"], to) <= 0)
                    .SelectMany(e => e["Line"].Children<JObject>()).Select(l => l["JournalEntryLineDetail"]).Where(d => d != null).ToList();
                foreach (var account in Entity("Account").Children<JObject>())
                {
                    var posted = lines.Where(d => (string)d["AccountRef"]["value"] == (string)account["Id"]).ToList();
                    if (!posted.Any()) continue;
                    decimal net = posted.Sum(d => (decimal)d.Parent.Parent["Amount"] * ((string)d["PostingType"] == "Debit" ? 1 : -1));
                    rows.Add(DataRow(new JObject { ["value"] = account["Name"], ["id"] = account["Id"] }, net > 0 ? Amount(net) : "", net < 0 ? Amount(-net) : ""));
                }
            }
            else if (name == "CustomerBalance" || name == "VendorBalance")
            {
                // Each party's total of documents dated on or before the report date.
                bool customers = name == "CustomerBalance";
                string on = query["report_date"] ?? "9999";
                foreach (var party in Entity(customers ? "Invoice" : "Bill").Children<JObject>().Where(d => string.CompareOrdinal((string)d["TxnDate"], on) <= 0)
                    .GroupBy(d => (string)d[customers ? "CustomerRef" : "VendorRef"]["name"]))
                {
                    rows.Add(DataRow(new JObject { ["value"] = party.Key }, Amount(party.Sum(d => (decimal)d["TotalAmt"]))));
                }
            }
            else throw new ArgumentException("Unknown report: " + name);
            return new JObject { ["Header"] = new JObject { ["ReportName"] = name }, ["Rows"] = new JObject { ["Row"] = rows } };
        }

        private static JObject DataRow(JObject first, params string[] amounts) =>
            new JObject { ["type"] = "Data", ["ColData"] = new JArray(new[] { first }.Concat(amounts.Select(a => new JObject { ["value"] = a }))) };

        private static string Amount(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        private JArray Entity(string name) => (JArray)_company["entities"][name] ?? new JArray();

        private JToken Client(string clientId) => _company["clients"].FirstOrDefault(c => (string)c["clientId"] == clientId);

        private static JObject Fault(string message) => new JObject { ["Fault"] = new JObject { ["Error"] = new JArray(new JObject { ["Message"] = message }) } };

        private static void Send(HttpListenerContext context, int status, JObject body) => Send(context, status, Encoding.UTF8.GetBytes(body.ToString(Formatting.None)), "application/json");

        private static void Send(HttpListenerContext context, int status, byte[] body, string contentType)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
