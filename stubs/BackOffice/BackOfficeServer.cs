// A stand-in for the shop's back-office HTTP API, which can't be had here. It is not the real
// server: it answers only the routes that 001_SelvaniaDAL calls, in the shapes the DAL reads,
// from an in-memory state loaded from a seed file. What a write sends, a later read returns.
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

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject state;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, Func<Request, object>> routes;
        private readonly string exportDir = Path.Combine(Path.GetTempPath(), "backoffice-export-" + Guid.NewGuid().ToString("N"));
        private Thread thread;

        public int Port { get; }

        public string Address => "http://127.0.0.1:" + Port;

        public BackOfficeServer(int port, string seedPath = null)
        {
            Port = port;
            state = JObject.Parse(File.ReadAllText(seedPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")));
            routes = new Dictionary<string, Func<Request, object>>(StringComparer.OrdinalIgnoreCase);
            AddAccountRoutes();
            AddMemberRoutes();
            AddProductRoutes();
            AddCateringRoutes();
            AddTakeOutRoutes();
            AddReportRoutes();
            listener.Prefixes.Add(Address + "/");
        }

        /// <summary>Starts listening on 127.0.0.1 and answers requests on a background thread.</summary>
        public static BackOfficeServer Start(int port, string seedPath = null)
        {
            var server = new BackOfficeServer(port, seedPath);
            server.listener.Start();
            server.thread = new Thread(server.Loop) { IsBackground = true };
            server.thread.Start();
            return server;
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context); }
                catch (Exception ex) { Console.Error.WriteLine(ex); }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var request = new Request(context.Request.HttpMethod, context.Request.RawUrl, body);
            object reply;
            try
            {
                lock (state)
                    reply = Route(request);
            }
            catch (Exception ex)
            {
                reply = Fail("请求数据有误：" + ex.Message);
            }
            if (reply == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            var bytes = reply as byte[] ?? Encoding.UTF8.GetBytes(reply is JToken token ? token.ToString(Formatting.None) : JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object Route(Request request)
        {
            Func<Request, object> handler;
            if (routes.TryGetValue(request.Method + " " + request.Path, out handler) || routes.TryGetValue(request.Path, out handler))
                return handler(request);
            return RoutePattern(request);
        }

        /// <summary>Routes with a value in the path: api/user/{token} (add, update), api/user/{memberId} (read).</summary>
        private object RoutePattern(Request request)
        {
            var parts = request.Path.Split('/');
            if (parts.Length == 3 && parts[0].Equals("api", StringComparison.OrdinalIgnoreCase) && parts[1].Equals("user", StringComparison.OrdinalIgnoreCase))
            {
                if (request.Method == "GET")
                    return WithToken(request["key"], () => GetMember(parts[2]));
                return WithToken(parts[2], () => SaveMember(request));
            }
            if (parts.Length == 2 && parts[0] == "export" && request.Method == "GET")
            {
                string file = Path.Combine(exportDir, Path.GetFileName(parts[1]));
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            return null;
        }

        private void On(string path, Func<Request, object> handler, bool open = false)
        {
            int space = path.IndexOf(' ');
            path = space < 0 ? path.TrimStart('/') : path.Substring(0, space + 1) + path.Substring(space + 1).TrimStart('/');
            routes[path] = open ? handler : r => WithToken(r["key"], () => handler(r));
        }

        /// <summary>Runs the route for a token that sign-in issued; any other is refused.</summary>
        private object WithToken(string token, Func<object> route)
        {
            return tokens.Contains(token ?? string.Empty) ? route() : Fail("登录已失效，请重新登录");
        }

        private static JObject Ok(object values = null, string errmsg = null) => Reply(true, errmsg, values);

        private static JObject Fail(string errmsg, object values = null) => Reply(false, errmsg, values);

        private static JObject Reply(bool succeed, string errmsg, object values)
        {
            return new JObject { ["succeed"] = succeed, ["errmsg"] = errmsg, ["values"] = values == null ? null : JToken.FromObject(values) };
        }

        private JArray List(string name)
        {
            return (JArray)(state[name] ?? (state[name] = new JArray()));
        }

        private long NextId()
        {
            long id = (long)state["nextId"];
            state["nextId"] = id + 1;
            return id;
        }

        private static JArray Page(IEnumerable<JToken> items, int pageIndex, int pageSize)
        {
            if (pageSize <= 0) return new JArray(items);
            return new JArray(items.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize));
        }

        private static JToken Find(JArray list, string idName, object id)
        {
            string text = Convert.ToString(id);
            return list.FirstOrDefault(q => (string)q[idName] == text);
        }

        /// <summary>Merges item into the entry with its id, or adds it under a new id when there is none.</summary>
        private void MergeOrAdd(JArray list, string idName, JObject item)
        {
            var old = Find(list, idName, item[idName]);
            if (old != null) ((JObject)old).Merge(item);
            else
            {
                item[idName] = NextId();
                list.Add(item);
            }
        }

        public class Request
        {
            private readonly NameValueCollection query = new NameValueCollection();

            public string Method { get; }
            public string Path { get; }
            public string Body { get; }

            public Request(string method, string rawUrl, string body)
            {
                Method = method;
                Body = body;
                int q = rawUrl.IndexOf('?');
                Path = Uri.UnescapeDataString(q < 0 ? rawUrl : rawUrl.Substring(0, q)).Trim('/');
                if (q < 0) return;
                foreach (var pair in rawUrl.Substring(q + 1).Split('&'))
                {
                    int e = pair.IndexOf('=');
                    string name = e < 0 ? pair : pair.Substring(0, e);
                    string value = e < 0 ? string.Empty : pair.Substring(e + 1);
                    if (name.Length > 0 && query[name] == null)
                        query[Uri.UnescapeDataString(name)] = Uri.UnescapeDataString(value.Replace('+', ' '));
                }
            }

            public string this[string name] => query[name];

            public int Int(string name, int defaultValue = 0)
            {
                int value;
                return int.TryParse(this[name], out value) ? value : defaultValue;
            }

            public long Long(string name)
            {
                long value;
                return long.TryParse(this[name], out value) ? value : 0;
            }

            public decimal Decimal(string name)
            {
                decimal value;
                return decimal.TryParse(this[name], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0;
            }

            public JToken Json => string.IsNullOrEmpty(Body) ? new JObject() : JToken.Parse(Body);
        }
    }
}
