// Stand-in for the banking web service the plug-in talks to: token, account transactions, exchange
// rates, slip settings, user match, licence end date and the dashboard page, on 127.0.0.1, answering
// from data.json: BankingService <port> [data.json]. As a stand-in for a licence server it always
// refuses: no user match and no licence.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace BankingServiceStandIn
{
    public static class Program
    {
        private static readonly HashSet<string> Tokens = new HashSet<string>();
        private static JsonNode _data;
        private static string _dashboard;

        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: BankingService <port> [data.json]");
                return 2;
            }

            string folder = AppContext.BaseDirectory;
            _data = JsonNode.Parse(File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(folder, "data.json")));
            _dashboard = File.ReadAllText(Path.Combine(folder, "dashboard.html"));

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Banking service stand-in listening on http://127.0.0.1:{port}/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            int status = 200;
            string contentType = "application/json; charset=utf-8";
            string answer;
            try
            {
                string path = Regex.Replace(context.Request.Url.AbsolutePath, "/+", "/").TrimEnd('/').ToLowerInvariant();
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string bearer = BearerToken(context.Request);
                switch (path)
                {
                    case "/token":
                        answer = Token(context.Request, body, ref status);
                        break;
                    case "/api/bank/transactions":
                        answer = Transactions(body, bearer, ref status);
                        break;
                    case "/tcmb":
                        answer = Rate(body, ref status);
                        break;
                    case "/dashboard/getsettings":
                        answer = IsIssued(TokenOf(body)) ? new JsonObject { ["SlipSettings"] = _data["SlipSettings"].DeepClone() }.ToJsonString() : Unauthorized(ref status);
                        break;
                    case "/api/auth/usermatch":
                        answer = new JsonObject { ["Success"] = false, ["Message"] = "Bu ERP lisansı için kullanıcı eşleşmesi bulunamadı.", ["ErrorScope"] = "License" }.ToJsonString();
                        break;
                    case "/dashboard/getlicenseenddate":
                        answer = new JsonObject { ["LicenseEndDate"] = null }.ToJsonString();
                        break;
                    case "/dashboard":
                        contentType = "text/html; charset=utf-8";
                        answer = Dashboard();
                        break;
                    default:
                        status = 404;
                        answer = "{\"Message\":\"Not found\"}";
                        break;
                }
            }
            catch (Exception ex)
            {
                status = 500;
                answer = new JsonObject { ["Message"] = ex.Message }.ToJsonString();
            }

            Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} -> {status}");
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string BearerToken(HttpListenerRequest request)
        {
            string authorization = request.Headers["Authorization"] ?? string.Empty;
            return authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7).Trim() : null;
        }

        private static bool IsIssued(string token)
        {
            lock (Tokens) return token != null && Tokens.Contains(token);
        }

        private static string TokenOf(string body) => Regex.Match(body, @"token\s*:\s*'([^']*)'").Groups[1].Value;

        private static string Unauthorized(ref int status)
        {
            status = 401;
            return "{\"Message\":\"Authorization has been denied for this request.\"}";
        }

        private static string Token(HttpListenerRequest request, string body, ref int status)
        {
            string authorization = request.Headers["Authorization"] ?? string.Empty;
            string credentials = authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
                ? Encoding.ASCII.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()))
                : string.Empty;
            var client = _data["Client"];
            if (!body.Contains("grant_type=client_credentials") || credentials != $"{client["Id"]}:{client["Secret"]}")
            {
                status = 400;
                return "{\"error\":\"invalid_client\"}";
            }

            string token = Guid.NewGuid().ToString("N");
            lock (Tokens) Tokens.Add(token);
            return new JsonObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 3600 }.ToJsonString();
        }

        private static string Transactions(string body, string bearer, ref int status)
        {
            if (!IsIssued(bearer))
            {
                status = 401;
                return Failure("Yetkisiz erişim.");
            }

            var request = JsonNode.Parse(body);
            string iban = (string)request["Iban"];
            var account = _data["Accounts"].AsArray().FirstOrDefault(a => (string)a["Iban"] == iban);
            if (account == null)
                return Failure("Hesap bulunamadı: " + iban);

            DateTime start = DateTime.ParseExact((string)request["StartDate"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact((string)request["EndDate"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var rows = new JsonArray();
            foreach (var t in account["Transactions"].AsArray())
            {
                DateTime time = DateTime.Today.AddDays(-(int)t["DaysAgo"]).Add(TimeSpan.Parse((string)t["At"] ?? "10:00"));
                if (time.Date < start || time.Date > end)
                    continue;
                var row = t.DeepClone().AsObject();
                row.Remove("DaysAgo");
                row.Remove("At");
                row["Time"] = time.ToString("yyyy-MM-ddTHH:mm:ss");
                row["CurrencyCode"] = (string)account["Currency"];
                rows.Add(row);
            }
            return new JsonObject { ["Data"] = rows, ["IsError"] = false, ["ExceptionMessage"] = null }.ToJsonString();
        }

        private static string Failure(string message) =>
            new JsonObject { ["Data"] = null, ["IsError"] = true, ["ExceptionMessage"] = message }.ToJsonString();

        /// <summary>
        /// The rate of the latest day on or before the asked date; the earliest known rate before
        /// that.
        /// </summary>
        private static string Rate(string body, ref int status)
        {
            var request = JsonNode.Parse(body);
            string currency = (string)request["PresentCurrency"];
            DateTime day = DateTime.Parse((string)request["DateOfExchangeRate"], CultureInfo.InvariantCulture).Date;
            var rates = _data["Rates"][currency ?? string.Empty]?.AsArray()
                .Select(r => (Day: DateTime.Today.AddDays(-(int)r["DaysAgo"]), Rate: (string)r["Rate"]))
                .OrderBy(r => r.Day).ToList();
            if (rates == null || rates.Count == 0)
            {
                status = 404;
                return "{\"Message\":\"Kur bulunamadı.\"}";
            }
            var rate = rates.LastOrDefault(r => r.Day <= day);
            return JsonSerializer.Serialize(rate.Rate ?? rates[0].Rate);
        }

        private static string Dashboard()
        {
            var links = new StringBuilder();
            foreach (var account in _data["Accounts"].AsArray())
            {
                string prms = new JsonObject { ["Iban"] = (string)account["Iban"], ["AccountNo"] = (string)account["AccountNo"], ["Currency"] = (string)account["Currency"] }.ToJsonString();
                links.AppendFormat("<li><a href=\"#\" onclick='window.external.OpenAccountSummary({0}, {1}); return false;'>{2} — {3} ({4})</a></li>\n",
                    WebUtility.HtmlEncode(JsonSerializer.Serialize(prms)), WebUtility.HtmlEncode(JsonSerializer.Serialize((string)account["BankName"])),
                    WebUtility.HtmlEncode((string)account["BankName"]), WebUtility.HtmlEncode((string)account["Iban"]), WebUtility.HtmlEncode((string)account["Currency"]));
            }
            return _dashboard.Replace("{{accounts}}", links.ToString());
        }
    }
}
