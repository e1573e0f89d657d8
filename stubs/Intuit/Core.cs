// Stands in for the QuickBooks Online SDK's service context, OAuth2 request validator, query service
// and report service. Requests go as JSON over HTTP to the address in the appSettings key
// QuickBooksServerUrl (default http://127.0.0.1:9101/) instead of the vendor's hosts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Intuit.Ipp.Security
{
    public class OAuth2RequestValidator
    {
        public string AccessToken { get; }

        public OAuth2RequestValidator(string accessToken) { AccessToken = accessToken; }
    }
}

namespace Intuit.Ipp.Core
{
    public enum IntuitServicesType { QBO }

    public class ServiceContext
    {
        public string RealmId { get; }
        public IntuitServicesType ServiceType { get; }
        public OAuth2RequestValidator RequestValidator { get; }
        public IppConfiguration IppConfiguration { get; set; } = new IppConfiguration();

        public ServiceContext(string realmId, IntuitServicesType serviceType, OAuth2RequestValidator requestValidator)
        {
            RealmId = realmId;
            ServiceType = serviceType;
            RequestValidator = requestValidator;
        }
    }

    public class IppConfiguration
    {
        public MinorVersion MinorVersion { get; set; } = new MinorVersion();
        /// <summary>
        /// This stub never reads BaseUrl.Qbo: every request goes to QuickBooksServer.Url, whereas
        /// the SDK sends QBO requests to the address set here.
        /// </summary>
        public BaseUrl BaseUrl { get; set; } = new BaseUrl();
    }

    public class MinorVersion { public string Qbo { get; set; } }

    public class BaseUrl { public string Qbo { get; set; } }

    /// <summary>
    /// The one address all requests go to, and the JSON GET every service call makes.
    /// </summary>
    public static class QuickBooksServer
    {
        public static string Url => ConfigurationManager.AppSettings["QuickBooksServerUrl"] ?? "http://127.0.0.1:9101/";

        internal static readonly HttpClient Http = new HttpClient();

        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        internal static JObject Get(ServiceContext context, string resource, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            var query = parameters.Where(p => p.Value != null).Append(new KeyValuePair<string, string>("minorversion", context.IppConfiguration.MinorVersion.Qbo))
                .Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty));
            var request = new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Url), $"v3/company/{context.RealmId}/{resource}?{string.Join("&", query)}"));
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", context.RequestValidator?.AccessToken);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            using (var response = Http.SendAsync(request).Result)
            {
                string body = response.Content.ReadAsStringAsync().Result;
                // The program recognises a rejected token by this exact message.
                if (response.StatusCode == HttpStatusCode.Unauthorized) throw new WebException("Unauthorized-401");
                if (!response.IsSuccessStatusCode) throw new WebException($"{(int)response.StatusCode} {response.ReasonPhrase}: {body}");
                return JsonConvert.DeserializeObject<JObject>(body, JsonSettings);
            }
        }
    }
}

namespace Intuit.Ipp.QueryFilter
{
    public class QueryService<T>
    {
        private readonly ServiceContext _serviceContext;

        public QueryService(ServiceContext serviceContext) { _serviceContext = serviceContext; }

        public ReadOnlyCollection<T> ExecuteIdsQuery(string idsQuery)
        {
            var rows = Query(idsQuery).Properties().FirstOrDefault(p => string.Equals(p.Name, typeof(T).Name, StringComparison.OrdinalIgnoreCase));
            return new ReadOnlyCollection<T>(rows?.Value.ToObject<List<T>>() ?? new List<T>());
        }

        public int ExecuteIdsQueryForCount(string idsQuery) => (int?)Query(idsQuery)["totalCount"] ?? 0;

        private JObject Query(string idsQuery) =>
            (JObject)QuickBooksServer.Get(_serviceContext, "query", new[] { new KeyValuePair<string, string>("query", idsQuery) })["QueryResponse"] ?? new JObject();
    }
}

namespace Intuit.Ipp.ReportService
{
    public class ReportService
    {
        private readonly ServiceContext _serviceContext;

        public string start_date { get; set; }
        public string end_date { get; set; }
        public string report_date { get; set; }

        public ReportService(ServiceContext serviceContext) { _serviceContext = serviceContext; }

        public Report ExecuteReport(string reportName)
        {
            var report = QuickBooksServer.Get(_serviceContext, "reports/" + reportName, new Dictionary<string, string>
            {
                ["start_date"] = start_date, ["end_date"] = end_date, ["report_date"] = report_date
            });
            // This stub fills only Rows; the SDK's report also carries Header and Columns, which
            // stay unset here.
            return new Report { Rows = report["Rows"]?["Row"]?.ToObject<Row[]>() ?? new Row[0] };
        }
    }
}
