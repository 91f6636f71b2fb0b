// Stand-in for the activation (licence) server: an HTTP server on 127.0.0.1 serving the routes the
// licensing wizard calls. It answers Hello and refuses every user lookup, activation and
// deactivation, so no licence is ever granted.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActivationServer
{
    public class ActivationServerHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public ActivationServerHost(int port)
        {
            Address = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(Address);
        }

        public string Address { get; private set; }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // closed
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Reply(context, 500, e.Message, "text/plain");
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var route = request.Url.AbsolutePath.TrimEnd('/');
            if (request.HttpMethod == "GET" && route == "/api/activation/Hello")
            {
                ReplyJson(context, new { Message = "Activation server stand-in" });
                return;
            }
            if (request.HttpMethod != "POST")
            {
                Reply(context, 404, "Not found", "text/plain");
                return;
            }

            JObject body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = JObject.Parse(reader.ReadToEnd());
            }
            switch (route)
            {
                case "/api/activation/LookupUser":
                    Console.WriteLine("LookupUser {0}: refused", body.Value<string>("Username"));
                    ReplyJson(context, new { HasUserAccount = false });
                    break;
                case "/api/activation/Activate":
                    ReplyJson(context, Refusal(string.Format("No activation is granted for serial key {0}.", body.Value<string>("SerialKey"))));
                    break;
                case "/api/activation/Deactivate":
                    ReplyJson(context, Refusal(string.Format("No activation of serial key {0} is held for this machine.", body.Value<string>("SerialKey"))));
                    break;
                default:
                    Reply(context, 404, "Not found", "text/plain");
                    break;
            }
        }

        private static object Refusal(string message)
        {
            Console.WriteLine(message);
            return new { Success = false, ActivationErrorMessage = message };
        }

        private static void ReplyJson(HttpListenerContext context, object value)
        {
            Reply(context, 200, JsonConvert.SerializeObject(value), "application/json");
        }

        private static void Reply(HttpListenerContext context, int status, string text, string contentType)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
