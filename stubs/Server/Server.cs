// Stand-in for the school's REST server: answers every API/<Controller>/<Method> call that ZensaVik makes,
// computing each answer from the tables in data.json and the request. Calls that write change the tables
// in memory, so the next read shows the change. Paths match in any case, with doubled slashes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZensaVik.Server
{
    public partial class SchoolServer
    {
        static readonly Dictionary<string, MethodInfo> Calls = typeof(SchoolServer)
            .GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
            .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Call))
            .ToDictionary(m => m.Name.ToLowerInvariant());

        /// <summary>The day the server started: dated rows in data.json are stored relative to it.</summary>
        public DateTime Today { get; } = DateTime.Today;
        readonly JObject db;

        public SchoolServer(string dataPath = null)
        {
            var text = File.ReadAllText(dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            db = JObject.Parse(text, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
            foreach (var value in db.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
                if (Relative.Match((string)value) is Match m && m.Success)
                    value.Value = Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0)
                        + (m.Groups[2].Success ? TimeSpan.Parse(m.Groups[2].Value) : TimeSpan.Zero);
        }

        /// <summary>"today", "today-3", "today+1 09:30": a date counted from the day the server started.</summary>
        static readonly Regex Relative = new Regex(@"^today([+-]\d+)?(?: (\d\d:\d\d))?$");

        /// <summary>Starts the server on url (port 0 takes a free one) and gives it back running.</summary>
        public static WebApplication Start(string url, string dataPath = null)
        {
            var server = new SchoolServer(dataPath);
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            app.Run(server.Answer);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        public static void Main(string[] args)
        {
            var url = "http://127.0.0.1:5080";
            for (var i = 0; i < args.Length - 1; i++)
                if (args[i] == "--urls")
                    url = args[i + 1];
            var app = Start(url);
            Console.WriteLine("school server stand-in on " + string.Join(", ", app.Urls));
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        async Task Answer(HttpContext context)
        {
            var parts = context.Request.Path.Value.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var name = string.Join("_", parts.Skip(parts.Length > 0 && parts[0].Equals("API", StringComparison.OrdinalIgnoreCase) ? 1 : 0)).ToLowerInvariant();
            if (!Calls.TryGetValue(name, out var method))
            {
                context.Response.StatusCode = 404;
                return;
            }
            var call = new Call(context.Request, await new StreamReader(context.Request.Body).ReadToEndAsync());
            object result;
            lock (db)
                result = method.Invoke(this, new object[] { call });
            if (result is Page page)
            {
                context.Response.ContentType = "text/html; charset=utf-8";
                await context.Response.WriteAsync(page.Html);
            }
            else
            {
                context.Response.ContentType = "application/json; charset=utf-8";
                await context.Response.WriteAsync(JsonConvert.SerializeObject(result));
            }
        }

        /// <summary>The rows of one table of data.json.</summary>
        IEnumerable<JObject> Rows(string table) => ((JArray)db[table]).Cast<JObject>();

        /// <summary>The row of a table whose key column holds id.</summary>
        JObject Row(string table, string key, long? id) => Rows(table).FirstOrDefault(r => (long?)r[key] == id);

        void Add(string table, object row) => ((JArray)db[table]).Add(JObject.FromObject(row));

        long NextId(string table, string key) => Rows(table).Select(r => (long?)r[key] ?? 0).DefaultIfEmpty(0).Max() + 1;

        /// <summary>The rows of a table as a model of the app's.</summary>
        List<T> As<T>(IEnumerable<JObject> rows) => rows.Select(r => r.ToObject<T>()).ToList();

        /// <summary>A plain HTML page, for what only an outside service shows.</summary>
        public class Page
        {
            public string Html;
            public Page(string title, IEnumerable<string> lines) =>
                Html = "<html><body><h1>" + System.Net.WebUtility.HtmlEncode(title) + "</h1>"
                    + string.Concat(lines.Select(l => "<p>" + System.Net.WebUtility.HtmlEncode(l) + "</p>")) + "</body></html>";
        }

        /// <summary>One request: its query values, read in any case and trimmed, and its body.</summary>
        public class Call
        {
            readonly HttpRequest request;
            public string Body { get; }

            /// <summary>This server's own address, as the caller reached it.</summary>
            public string Base => request.Scheme + "://" + request.Host + "/";

            public Call(HttpRequest request, string body)
            {
                this.request = request;
                Body = body;
            }

            public string this[string key]
            {
                get
                {
                    var value = request.Query.FirstOrDefault(q => q.Key.Trim().Equals(key, StringComparison.OrdinalIgnoreCase)).Value.ToString().Trim();
                    if (value == "" && request.HasFormContentType)
                        value = QueryHelpers.ParseQuery(Body).FirstOrDefault(f => f.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value.ToString().Trim();
                    return value == "" ? null : value;
                }
            }

            public long? Long(string key) => long.TryParse(this[key], out var v) ? v : (long?)null;

            /// <summary>A date as the callers send it: ISO, dd-MMM-yyyy, a long date (also in the phone's culture, this machine's), or with a time.</summary>
            public DateTime? Date(string key) => DateTime.TryParse(this[key], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d)
                || DateTime.TryParse(this[key], out d) ? d : (DateTime?)null;
        }
    }
}
