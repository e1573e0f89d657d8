/*
 * Checks the Tally service layer against a local HttpListener that echoes the request's method and
 * body, and against a port where nothing listens.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using TallyServiceLayer;
using Xunit;

namespace Tests.Library
{
    public class TallyServiceTests
    {
        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // caller can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task RequestIsPostedAndAnswerReturned()
        {
            var port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                var served = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The echo joins method and body, so one string shows that the request went as
                    // POST and that the é came through UTF-8 both ways.
                    var answer = System.Text.Encoding.UTF8.GetBytes($"<RESPONSE>{context.Request.HttpMethod} {body}</RESPONSE>");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });
                var response = new BaseService("http://127.0.0.1", port.ToString()).SendRequest("<ENVELOPE>é</ENVELOPE>");
                await served;
                Assert.Equal("<RESPONSE>POST <ENVELOPE>é</ENVELOPE></RESPONSE>", response);
            }
        }

        [Fact]
        public void UnreachableTallyThrows()
        {
            // Nothing listens on the port FreePort returns, so the connection fails; ThrowsAny
            // also accepts types derived from WebException.
            Assert.ThrowsAny<WebException>(() => new BaseService("http://127.0.0.1", FreePort().ToString()).SendRequest("<ENVELOPE/>"));
        }
    }
}
