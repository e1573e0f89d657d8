// Stands in for the licence and account server that TorbeZaWebClient.FacadeClient calls.
// It binds to 127.0.0.1 only and refuses every request: no licence is ever granted here.
using System;
using System.Net;

namespace LicenceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "9100";
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Licence stand-in refusing on http://127.0.0.1:{port}/");
            while (true)
            {
                var context = listener.GetContext();
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.StatusDescription = "Licence Not Valid";
                context.Response.Close();
            }
        }
    }
}
