// Stands in for the Zoho Books REST API (api/v3) and the Zoho Accounts OAuth token endpoint, bound to
// 127.0.0.1 only. What is posted is kept in memory and returned on reads, in the reply shapes of
// ZohoResponseEntity: code 0 and a message on success, a code and message with a 4xx status on error.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZohoStandIn
{
    public class Program
    {
        /// <summary>
        /// Path under api/v3 -> list key, single key, id field, name field (unique, case-insensitive),
        /// reply message on create.
        /// </summary>
        private static readonly Dictionary<string, string[]> Resources = new Dictionary<string, string[]>
        {
            ["organizations"] = new[] { "organizations", "organization", "organization_id", "name", "The organization has been created." },
            ["chartofaccounts"] = new[] { "chartofaccounts", "chart_of_account", "account_id", "account_name", "The account has been created." },
            ["contacts"] = new[] { "contacts", "contact", "contact_id", "contact_name", "The contact has been added." },
            ["items"] = new[] { "items", "item", "item_id", "name", "The item has been added." },
            ["settings/currencies"] = new[] { "currencies", "currency", "currency_id", "currency_code", "The currency has been added." },
            ["settings/taxes"] = new[] { "taxes", "tax", "tax_id", "tax_name", "The tax has been added." },
            ["invoices"] = new[] { "invoices", "invoice", "invoice_id", "invoice_number", "The invoice has been created." },
            ["bills"] = new[] { "bills", "bill", "bill_id", "bill_number", "The bill has been created." },
            ["journals"] = new[] { "journals", "journal", "journal_id", "reference_number", "The journal entry has been created." },
        };

        /// <summary>
        /// Fields of a posted record that must name an existing record: field -> list key.
        /// </summary>
        private static readonly Dictionary<string, string> References = new Dictionary<string, string>
        {
            ["customer_id"] = "contacts", ["vendor_id"] = "contacts", ["item_id"] = "items",
            ["account_id"] = "chartofaccounts", ["parent_account_id"] = "chartofaccounts", ["currency_id"] = "currencies",
        };

        private readonly JObject data;
        private long nextId = 460000000001001;

        private Program(JObject seed)
        {
            data = seed;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9102;
            string seedFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "books.json");
            Start(port, seedFile);
            Console.WriteLine("Zoho stand-in listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering on a background thread; stop it with the returned listener's Stop.
        /// </summary>
        public static HttpListener Start(int port, string seedFile)
        {
            var program = new Program(JObject.Parse(File.ReadAllText(seedFile)));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    try { program.Handle(context); } catch (Exception e) { Console.Error.WriteLine(e.Message); }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private void Handle(HttpListenerContext context)
        {
            int status;
            JObject reply;
            try
            {
                (status, reply) = Answer(context.Request);
            }
            catch (JsonException e)
            {
                (status, reply) = (400, Error(2, "Invalid JSON: " + e.Message));
            }
            catch (Exception e)
            {
                (status, reply) = (500, Error(1, e.Message));
            }
            byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json;charset=UTF-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private (int, JObject) Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            NameValueCollection query = request.QueryString;
            if (path == "oauth/v2/token" && request.HttpMethod == "POST")
            {
                return (200, Token(query));
            }
            if (!path.StartsWith("api/v3/"))
            {
                return (404, Error(5, "Invalid URL Passed"));
            }
            path = path.Substring("api/v3/".Length);
            string authorization = request.Headers["Authorization"] ?? string.Empty;
            // Any text after the prefix is accepted, because issued tokens are never recorded;
            // real Zoho checks that the token is one it issued and that it has not expired.
            if (!authorization.StartsWith("Zoho-oauthtoken ") || authorization.Substring(15).Trim().Length == 0)
            {
                return (401, Error(57, "You are not authorized to perform this operation"));
            }
            if (path != "organizations" && !List("organizations").Any(o => (string)o["organization_id"] == query["organization_id"]))
            {
                return (400, Error(6041, "This user is not associated with the organization " + query["organization_id"] + "."));
            }
            JObject body = request.HasEntityBody ? JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd()) : null;
            if (path == "settings/openingbalances" && request.HttpMethod == "PUT")
            {
                return SaveOpeningBalance(body);
            }
            if (path == "settings/openingbalances" && request.HttpMethod == "GET")
            {
                return (200, Ok("success", "opening_balance", data["opening_balance"] ?? new JObject { ["accounts"] = new JArray() }));
            }
            string resource = Resources.Keys.FirstOrDefault(k => path == k || path.StartsWith(k + "/"));
            if (resource == null)
            {
                return (404, Error(5, "Invalid URL Passed"));
            }
            string[] meta = Resources[resource];
            string id = path.Length > resource.Length ? path.Substring(resource.Length + 1) : null;
            if (request.HttpMethod == "GET" && id == null)
            {
                // Every stored record comes back on page 1 with has_more_page false, and page and
                // filter parameters are ignored, whereas Zoho Books splits long lists over several
                // pages.
                return (200, Ok("success", meta[0], List(meta[0]), new JObject { ["page"] = 1, ["per_page"] = 200, ["has_more_page"] = false }));
            }
            if (request.HttpMethod == "GET")
            {
                JToken record = List(meta[0]).FirstOrDefault(r => (string)r[meta[2]] == id);
                return record == null ? (404, Error(1002, meta[1] + " " + id + " does not exist.")) : (200, Ok("success", meta[1], record));
            }
            if (request.HttpMethod == "POST" && id == null && body != null)
            {
                return Create(meta, body);
            }
            // Updating or deleting a single record ends here with 405, though Zoho Books accepts
            // PUT and DELETE on records such as contacts and invoices.
            return (405, Error(37, "The HTTP method " + request.HttpMethod + " is not allowed for the requested resource"));
        }

        /// <summary>
        /// Issues an access token for an authorization code or a refresh token; like the real
        /// endpoint, a bad request gets status 200 with an error field.
        /// </summary>
        private static JObject Token(NameValueCollection query)
        {
            string grant = query["grant_type"];
            string secret = grant == "authorization_code" ? query["code"] : grant == "refresh_token" ? query["refresh_token"] : null;
            if (string.IsNullOrEmpty(query["client_id"]) || string.IsNullOrEmpty(query["client_secret"]) || string.IsNullOrEmpty(secret))
            {
                return new JObject { ["error"] = grant == "refresh_token" ? "invalid_client" : "invalid_code" };
            }
            var reply = new JObject { ["access_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer", ["expires_in"] = 3600 };
            if (grant == "authorization_code")
            {
                reply["refresh_token"] = Guid.NewGuid().ToString("N");
            }
            return reply;
        }

        private (int, JObject) Create(string[] meta, JObject record)
        {
            string name = (string)record[meta[3]];
            if (string.IsNullOrWhiteSpace(name) && meta[0] != "journals")
            {
                return (400, Error(4, "Invalid value passed for " + meta[3]));
            }
            JArray list = List(meta[0]);
            if (name != null && list.Any(r => string.Equals((string)r[meta[3]], name, StringComparison.OrdinalIgnoreCase)))
            {
                return (400, Error(1001, "The " + meta[3].Replace('_', ' ') + " \"" + name + "\" already exists."));
            }
            string missing = MissingReference(record);
            if (missing != null)
            {
                return (400, Error(1002, missing));
            }
            record[meta[2]] = (nextId++).ToString();
            // A contact posted without a type is a customer, as the list reply always carries one.
            if (meta[0] == "contacts" && record["contact_type"] == null) record["contact_type"] = "customer";
            string parentId = (string)record["parent_account_id"];
            if (!string.IsNullOrEmpty(parentId))
            {
                record["parent_account_name"] = List("chartofaccounts").First(a => (string)a["account_id"] == parentId)["account_name"];
            }
            // Items carry the rate of each tax they name, as the item list reply does.
            foreach (JToken preference in record["item_tax_preferences"] ?? new JArray())
            {
                preference["tax_percentage"] = List("taxes").FirstOrDefault(t => (string)t["tax_id"] == (string)preference["tax_id"])?["tax_percentage"] ?? 0;
            }
            if (record["line_items"] is JArray lines)
            {
                record["total"] = lines.Sum(l => (decimal?)l["rate"] * (decimal?)l["quantity"] ?? (decimal?)l["amount"] ?? 0m);
            }
            list.Add(record);
            return (200, Ok(meta[4], meta[1], record));
        }

        /// <summary>
        /// Opening balances name accounts of the chart of accounts; one opening balance is kept, and
        /// each save sets its date and the balances of the accounts it names, keeping the others.
        /// </summary>
        private (int, JObject) SaveOpeningBalance(JObject openingBalance)
        {
            foreach (JToken account in openingBalance?["accounts"] ?? new JArray())
            {
                if (!List("chartofaccounts").Any(a => (string)a["account_id"] == (string)account["account_id"]))
                {
                    return (400, Error(1002, "Account " + account["account_id"] + " does not exist."));
                }
            }
            var kept = (JObject)(data["opening_balance"] ?? (data["opening_balance"] = new JObject { ["opening_balance_id"] = (nextId++).ToString(), ["accounts"] = new JArray() }));
            var accounts = (JArray)kept["accounts"];
            foreach (JToken account in openingBalance["accounts"] ?? new JArray())
            {
                accounts.Where(a => (string)a["account_id"] == (string)account["account_id"]).ToList().ForEach(a => a.Remove());
                accounts.Add(account);
            }
            kept["date"] = openingBalance["date"];
            return (200, Ok("The opening balances are saved!", "opening_balance", kept));
        }

        /// <summary>
        /// Checks the id fields of a record and of its line items; returns the error text for the
        /// first id that names nothing, else null.
        /// </summary>
        private string MissingReference(JObject record)
        {
            var owners = new[] { record }.Concat((record["line_items"] as JArray ?? new JArray()).OfType<JObject>());
            foreach (JProperty field in owners.SelectMany(o => o.Properties()).Where(p => References.ContainsKey(p.Name)))
            {
                string id = (string)field.Value;
                string[] meta = Resources.Values.First(m => m[0] == References[field.Name]);
                if (!string.IsNullOrEmpty(id) && id != "0" && !List(meta[0]).Any(r => (string)r[meta[2]] == id))
                {
                    return meta[1].Replace('_', ' ') + " " + id + " does not exist.";
                }
            }
            return null;
        }

        private JArray List(string key)
        {
            return (JArray)(data[key] ?? (data[key] = new JArray()));
        }

        private static JObject Ok(string message, string key, JToken value, JObject pageContext = null)
        {
            var reply = new JObject { ["code"] = 0, ["message"] = message, [key] = value };
            if (pageContext != null)
            {
                reply["page_context"] = pageContext;
            }
            return reply;
        }

        private static JObject Error(int code, string message)
        {
            return new JObject { ["code"] = code, ["message"] = message };
        }
    }
}
