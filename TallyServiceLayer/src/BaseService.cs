/*
 * Sends a text body as a form-urlencoded POST to the URL and port given at construction, and
 * returns the reply body as a string. Each call builds a new request, writes the body, then reads
 * the whole reply. Any failure is logged and rethrown.
 */
using log4net;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Utility;

namespace TallyServiceLayer
{
    public class BaseService
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string _serviceUrl;
        private string _portNumber;

        protected HttpWebRequest httpWebRequest
        {
            // Builds a new request on each read, because an HttpWebRequest can be sent only once.
            get
            {
                var request = (HttpWebRequest)WebRequest.Create(_serviceUrl + ":" + _portNumber);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                return request;
            }
        }

        public BaseService(string serviceUrl, string portNumber)
        {
            _serviceUrl = serviceUrl;
            _portNumber = portNumber;
        }

        public string SendRequest(string requestData)
        {
            try
            {
                var request = httpWebRequest;
                // The length is counted as UTF-8 without a byte order mark, which matches what a
                // default StreamWriter writes.
                request.ContentLength = new UTF8Encoding(false).GetByteCount(requestData);

                var writer = new StreamWriter(request.GetRequestStream());
                writer.Write(requestData);
                // Closing the writer flushes the body, so it has to happen before GetResponse.
                writer.Close();

                string responseData;
                using (var reader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    responseData = reader.ReadToEnd();
                    reader.Close();
                }

                return responseData;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while sending request. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");

                throw;
            }
        }
    }
}
