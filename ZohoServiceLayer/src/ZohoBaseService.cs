/*
 * Performs the HTTP work for the service classes: each builds a URL from ZohoBooksUrl or
 * ZohoAccountsUrl and the shared configuration, then calls a send method here. The send methods
 * create a JSON request and add an OAuth token header from the configuration, except the body-less
 * POST. They write the serialized body, read the whole response as text and return it. Every
 * failure is logged under this class's logger and rethrown, and the service methods then log it
 * again under their own.
 */
using BusinessEntity.Interface;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using log4net;
using Utility;

namespace ZohoServiceLayer
{
    public class ZohoBaseService
    {
        /// <summary>
        /// Public, settable and read on every request, so replacing it or updating its AccessToken
        /// affects the next call of every URL property.
        /// </summary>
        public IZohoConfiguration ZohoConfiguration { get; set; }

        /// <summary>
        /// The field initializer runs inside the constructor, so DeclaringType is ZohoBaseService
        /// even for subclasses, which each keep their own logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Read from appSettings once per instance, with a fallback when the key is absent. Derived
        /// URLs append paths directly, so the value must end with a slash, e.g. base +
        /// 'contacts?organization_id=' + id.
        /// </summary>
        protected string ZohoBooksUrl = System.Configuration.ConfigurationManager.AppSettings["ZohoBooksUrl"] ?? "https://books.zoho.in/api/v3/";

        protected string ZohoAccountsUrl = System.Configuration.ConfigurationManager.AppSettings["ZohoAccountsUrl"] ?? "https://accounts.zoho.in/oauth/v2/token";
        
        public ZohoBaseService(IZohoConfiguration zohoConfiguration)
        {
            ZohoConfiguration = zohoConfiguration;
        }


        /// <summary>
        /// Named after the type it returns. WebRequest.Create throws for a malformed URL, and the
        /// cast throws if the scheme does not yield an HttpWebRequest.
        /// </summary>
        private HttpWebRequest HttpWebRequest(string url)
        {
            try
            {
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
                webrequest.ContentType = "application/json";
                return webrequest;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting HttpWebRequest. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sends a POST with an empty body and no Authorization header; the token requests that use
        /// it carry their credentials in the URL.
        /// </summary>
        public string SendPostRequest(string url)
        {
            try
            {
                HttpWebRequest httpWebRequest = HttpWebRequest(url);
                httpWebRequest.Method = "POST";

                // Opening and closing the request stream without writing sends a zero-length body
                // before the response is requested.
                StreamWriter requestWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                requestWriter.Close();
                string data;
                using (StreamReader responseReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
                {
                    data = responseReader.ReadToEnd();
                    responseReader.Close();
                }
                return data;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while sending post request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public string SendPostRequest(string url, object obj)
        {
            try
            {
                HttpWebRequest httpWebRequest = HttpWebRequest(url);
                httpWebRequest.Method = "POST";
                // The header needs a current AccessToken on the configuration; nothing here
                // obtains or refreshes one.
                httpWebRequest.Headers["Authorization"] = "Zoho-oauthtoken  " + ZohoConfiguration.AccessToken;
                httpWebRequest.ContentType = @"application/json;charset=UTF-8";
                string data;
                // The writer is disposed before GetResponse, so the body is complete and the
                // request stream is closed when the response is requested.
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    var json = JsonConvert.SerializeObject(obj);
                    // Full request and response bodies go to the Info log.
                    _logger.Info("Request: " + json);
                    streamWriter.Write(json);
                }
                using (var streamReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
                {
                    data = streamReader.ReadToEnd();
                    streamReader.Close();
                }
                _logger.Info("Response: " + data);
                return data;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while sending post request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps as the JSON POST but with method PUT; used for opening balances.
        /// </summary>
        public string SendPutRequest(string url, object obj)
        {
            var json = string.Empty;
            try
            {
                HttpWebRequest httpWebRequest = HttpWebRequest(url);
                httpWebRequest.Method = "PUT";
                httpWebRequest.Headers["Authorization"] = "Zoho-oauthtoken  " + ZohoConfiguration.AccessToken;
                httpWebRequest.ContentType = @"application/json;charset=UTF-8";
                string data;
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    json = JsonConvert.SerializeObject(obj);
                    _logger.Info("Request: " + json);

                    streamWriter.Write(json);
                }
                using (var streamReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
                {
                    data = streamReader.ReadToEnd();
                    streamReader.Close();
                }
                _logger.Info("Response: " + data);
                return data;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while sending post request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public string SendGetRequest(string url)
        {
            try
            {
                HttpWebRequest httpWebRequest = HttpWebRequest(url);
                httpWebRequest.Method = "GET";
                httpWebRequest.Headers["Authorization"] = "Zoho-oauthtoken  " + ZohoConfiguration.AccessToken;
                string data;
                // GetResponse throws a WebException for non-success HTTP statuses (status
                // ProtocolError) as well as for connection failures.
                using (WebResponse webResponse = httpWebRequest.GetResponse())
                {
                    using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        data = streamReader.ReadToEnd();
                        streamReader.Close();
                    }
                }
                return data;
            }
            catch (WebException webEx)
            {
                // Both branches log the same message and rethrow, so every WebException reaches
                // the caller unchanged.
                if (WebExceptionStatus.ProtocolError.Equals(webEx.Status))
                {
                    _logger.Error("Exception while sending get request. Exception: " + ExceptionUtility.GetExceptionDetail(webEx));
                    throw;
                }
                _logger.Error("Exception while sending get request. Exception: " + ExceptionUtility.GetExceptionDetail(webEx));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while sending request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
