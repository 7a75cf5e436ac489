/*
 * Connects a bank-transaction client to a remote service and to the ERP's SQL Server database, and
 * posts ERP vouchers through the NetOpenX50 COM kernel. Remote calls go through one shared
 * HttpClient. GetTokenAsync caches a bearer token in AccessToken, and later calls reuse it.
 * Database reads use short-lived SqlConnections to match IBANs and account numbers to bank or
 * customer codes, read voucher rows and fill lookup dialogs. Posting methods log in to the kernel,
 * create voucher lines, and tag the resulting rows with the item's UniqueId, either in YEDEK15 or
 * in the voucher number map, which GetFicheNoByUniqueIdAsync and GetDescriptionByUniqueIdAsync
 * read later. AppSettings, Log and VoucherTypeTable are static and must be assigned before use;
 * many methods log exceptions and return null, empty, false or a message, while some let them
 * reach the caller.
 */
using eLogoBanking.Common;
using eLogoBanking.Common.ExternalTables;
using eLogoBanking.Common.Models;
using eLogoBanking.Common.Models.Enums;
using eLogoBanking.Common.Utility;
using fenmeLia.LogoApp;
using fenmeLia.LogoApp.Models;
using fenmeLia.Models;
using fenmeLia.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NetOpenX50;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace fenmeLia.Process
{
    /// <summary>
    /// Has only static members, so its fields are process-wide: every caller shares one
    /// configuration, one cached token and one HTTP client.
    /// </summary>
    public class ProcessHelper
    {
        /// <summary>
        /// Holds the service base address, the database connection string and the firm and user
        /// data that nearly every method reads. No method checks it for null, so it must be
        /// assigned before the first call.
        /// </summary>
        public static AppSettings AppSettings;

        /// <summary>
        /// Cached bearer token. GetTokenAsync fills it, and the firm settings and license calls put
        /// it straight into their request bodies, so those calls send an empty token until
        /// GetTokenAsync has succeeded once.
        /// </summary>
        public static string AccessToken = string.Empty;

        /// <summary>
        /// Gate for GetTokenAsync. It stays true until a token request succeeds; after that, the
        /// cached token is returned for the life of the process without a new request.
        /// </summary>
        public static bool IsFirstAttempt = true;

        /// <summary>
        /// Shared by every HTTP call here. Headers are set on each HttpRequestMessage rather than
        /// on the client, so requests with different tokens do not interfere through client
        /// defaults.
        /// </summary>
        public static readonly HttpClient client = new HttpClient();

        public static readonly LoadingScreen LoadingScreen = LoadingScreen.Instance;

        public static readonly NotificationScreen NotificationScreen = NotificationScreen.Instance;

        /// <summary>
        /// Must be assigned before any method that logs runs, and almost every method writes to it
        /// as its first step.
        /// </summary>
        public static Log Log;

        /// <summary>
        /// Supplies the stored voucher type for a unique id to GetFicheNoByUniqueIdAsync and
        /// GetDescriptionByUniqueIdAsync; both dereference it without a null check.
        /// </summary>
        public static VoucherType VoucherTypeTable;

        public static Dashboard Dashboard;

        /// <summary>
        /// Requests a client-credentials token once and caches it. A successful first call sets
        /// AccessToken and clears IsFirstAttempt, so later calls return the cached value at once. A
        /// failure shows an error box and leaves the flag set, so the next call tries again.
        /// </summary>
        public static async Task<string> GetTokenAsync()
        {
            // Sets the process-wide TLS protocol to 1.2 before the request is sent; the other
            // network methods repeat this so each one works no matter which runs first.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Log.Write("Method çağrıldı.");

            if (IsFirstAttempt)
            {
                try
                {
                    string logoCcClientId = AppSettings.LoginSettings.LogoCcClientId;
                    string logoCcClientSecret = AppSettings.LoginSettings.LogoCcClientSecret;
                    // The form body names only the grant type. The client id and secret go in the
                    // Basic Authorization header as the base64 of "id:secret".
                    string requestBody = "grant_type=client_credentials";
                    var httpRequestMessage = new HttpRequestMessage
                    {
                        Content = new StringContent(requestBody, Encoding.UTF8, "application/x-www-form-urlencoded"),
                        RequestUri = new Uri(AppSettings.LoginSettings.Connection + "/Token"),
                        Method = HttpMethod.Post,
                        Headers =
                        {
                            {"ErpIdentityNumber", AppSettings.FirmInfo.VknTckn},
                            {"ErpUserName", AppSettings.FirmInfo.Username ?? AppSettings.UserInfo.Name},
                            {"ErpType", "Netsis?"},
                            {"AppVersion", FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion},
                            {HttpRequestHeader.Authorization.ToString() ,"Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes($"{logoCcClientId}:{logoCcClientSecret}"))},
                            {HttpRequestHeader.Accept.ToString(), "application/json"},
                            {HttpRequestHeader.ContentType.ToString(), "application/x-www-form-urlencoded"}
                        }
                    };

                    // Logs the request by hand, with the Authorization value written as "Basic
                    // ***", so the encoded credentials never reach the log.
                    Log.Write(string.Format(@"Request
{{
  ""RequestBody"": ""{0}"",
  ""RequestUri"": ""{1}"",
  ""Method"": ""{2}"",
  ""ErpIdentityNumber"": ""{3}"",
  ""ErpUserName"": ""{4}"",
  ""ErpType"": ""Netsis?"",
  ""AppVersion"": ""{5}"",
  ""Authorization"": ""{6}"",
  ""Accept"": ""application/json"",
  ""ContentType"": ""application/x-www-form-urlencoded""
}}",
                    requestBody,
                    httpRequestMessage.RequestUri,
                    httpRequestMessage.Method.Method,
                    AppSettings.FirmInfo.VknTckn,
                    AppSettings.UserInfo.Name,
                    FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion,
                    "Basic ***"));

                    var response = await client.SendAsync(httpRequestMessage).ConfigureAwait(false);
                    // The body is deserialized without a type, so the resulting JToken can be
                    // masked for the log and then cast to a JObject.
                    var result = JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync().ConfigureAwait(false));

                    // MaskSecret copies the response and replaces access_token before logging, so
                    // the live token is not written out.
                    Log.Write($"Response: {MaskSecret(result as JToken, "access_token")}");

                    // The cast throws if the body is not a JSON object, and a missing access_token
                    // throws on the next line. Both cases land in the catch, which leaves
                    // AccessToken unchanged and IsFirstAttempt true.
                    JObject responseJson = (JObject)result;
                    AccessToken = responseJson["access_token"].Value<string>();

                    // The flag is cleared only after the token has been stored, so a failed parse
                    // never marks the token as obtained.
                    IsFirstAttempt = false;
                }
                catch (Exception ex)
                {
                    // The user sees an error box, but the method still returns AccessToken, which
                    // stays empty if no earlier call succeeded.
                    NotificationScreen.ShowScreen("Sunucu bağlantısı gerçekleştirilemedi. Lütfen daha sonra tekrar deneyiniz.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    Log.Write("Exception: " + ex.Message, LogStatus.Error);
                }
            }

            return AccessToken;
        }

        /// <summary>
        /// Sends the given token and the firm, user and license data to the service's user-match
        /// endpoint and returns the parsed Result. It does not call GetTokenAsync itself; the
        /// caller passes the token. It returns null when the request fails or the reply cannot be
        /// used.
        /// </summary>
        public static async Task<Result> VerifyUserAsync(string token)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Log.Write("Method çağrıldı.");

            Result resultModel = null;
            string postUrl = AppSettings.LoginSettings.Connection + "api/auth/UserMatch";

            // The anonymous object is serialized with indentation. Its member names become the
            // JSON property names, so the token goes out under the property "token" as well as in
            // the Bearer header.
            string postData = JsonConvert.SerializeObject(new
            {
                token,
                ErpLicense = AppSettings.NetsisLicenseValue,
                ErpType = "3",
                Version = AppSettings.FirmInfo.AppVersion,
                PluginVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion,
                PlatformId = AppHelper.Instance().GetAppSettingConfig()?.group ?? "NETSIS",
                AccountIdentity = AppSettings.FirmInfo.VknTckn,
                ErpCompanyId = AppSettings.FirmInfo.Id,
                ErpCompanyTitle = AppSettings.FirmInfo.Title,
                ErpCompanyFirmName = AppSettings.FirmInfo.FirmName,
                Email = AppSettings.UserInfo.Email,
                PhoneNumber = string.IsNullOrEmpty(AppSettings.FirmInfo.PhoneNumber) ? "00000000000" : AppSettings.FirmInfo.PhoneNumber,
                Fullname = AppSettings.UserInfo.FullName,
                ActivationCode = string.Empty
            }, Formatting.Indented);

            // The body is parsed back into a JObject only so MaskSecret can hide the token before
            // logging.
            Log.Write("Request\n" + MaskSecret(JObject.Parse(postData), "token"));

            var httpRequestMessage = new HttpRequestMessage
            {
                Content = new StringContent(postData, Encoding.UTF8, "application/json"),
                RequestUri = new Uri(postUrl),
                Method = HttpMethod.Post,
                Headers = { { "Authorization", "Bearer " + token } }
            };

            try
            {
                // An empty body makes DeserializeObject return null, and the log line below then
                // throws on resultModel. That ends in the catch with an error box and a null
                // return.
                var response = await client.SendAsync(httpRequestMessage).ConfigureAwait(false);
                var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                resultModel = JsonConvert.DeserializeObject<Result>(result);

                Log.Write($@"Response
{{
  ""Success"": ""{resultModel.Success}"",
  ""Message"": ""{resultModel.Message}"",
  ""ErrorScope"": ""{resultModel.ErrorScope}""
}}");
            }
            catch (Exception ex)
            {
                NotificationScreen.ShowScreen("Sunucu bağlantısı gerçekleştirilemedi. Lütfen daha sonra tekrar deneyiniz.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            // Null on any failure, so callers must check it before reading Success.
            return resultModel;
        }

        /// <summary>
        /// Posts the request model to the bank transactions endpoint with a fresh bearer token and
        /// the model's IdmToken and TenantId as headers. It returns the parsed response only when
        /// it reports no error.
        /// </summary>
        public static async Task<BankAccountTransactionResponse> GetBankAccountTransactionsAsync(BankAccountTransactionRequest requestModel)
        {
            Log.Write("Method çağrıldı.");

            BankAccountTransactionResponse resultModel = null;
            string requestBody = Newtonsoft.Json.JsonConvert.SerializeObject(requestModel);
            string postUrl = AppSettings.LoginSettings.Connection + "api/bank/Transactions";

            var httpRequestMessage = new HttpRequestMessage
            {
                Content = new StringContent(requestBody, Encoding.UTF8, "application/json"),
                RequestUri = new Uri(postUrl),
                Method = HttpMethod.Post,
                Headers = {
                    { "Authorization", "Bearer " + await GetTokenAsync() },
                    { "IdmToken", requestModel.IdmToken },
                    { "TenantId", requestModel.TenantId }
                }
            };

            // IdmToken is masked in the logged copy of the body; the real value still travels in
            // the body and the header.
            Log.Write($"Request: {MaskSecret(JsonConvert.DeserializeObject(requestBody) as JToken, "IdmToken")}");

            try
            {
                // The send is started, then awaited on the next line. There is no
                // ConfigureAwait(false) here, so the continuation resumes on the caller's context.
                var response = client.SendAsync(httpRequestMessage);
                string result = await (await response).Content.ReadAsStringAsync();

                Log.Write("Response: " + result);

                resultModel = JsonConvert.DeserializeObject<BankAccountTransactionResponse>(result);
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            // Null covers three cases: a failed send or parse, a non-null ExceptionMessage, and
            // IsError set. Callers cannot tell which one happened.
            return resultModel != null && resultModel.ExceptionMessage == null && !resultModel.IsError ? resultModel : null;
        }

        /// <summary>
        /// Reports whether an open bank account with this IBAN exists in the given currency. The
        /// result is true exactly when the query returns a row.
        /// </summary>
        public static async Task<bool> ControlIbanAsync(string iban, string currency)
        {
            Log.Write("Method çağrıldı.");
            bool retVal = false;
            // First throws InvalidOperationException for a currency code missing from
            // Constant.CurrencyTypes, before any database work.
            short erpCurrency = Constant.CurrencyTypes.First(c => c.Value == currency).Key;
            string query = "SELECT TOP 1 IBANNO, DOVIZTIPI FROM TBLBNKHESSABIT ";
            // Local currency matches accounts whose DOVIZTIPI is 0. Any other currency joins
            // NETSIS..KUR on DOVIZTIPI = SIRA and compares NETSISSIRA with the constant's key, so
            // the keys are NETSISSIRA values while the account table stores SIRA values.
            if (currency == "TL" || currency == "TRY")
            {
                query += "WHERE KILIT <> 'E' AND DURUM=0 AND IBANNO = @iban AND DOVIZTIPI = 0";
            }
            else
            {
                query += "B INNER JOIN NETSIS..KUR K ON B.DOVIZTIPI=K.SIRA WHERE B.KILIT <> 'E' AND B.DURUM=0 AND B.IBANNO = @iban AND K.NETSISSIRA = @erpCurrency";
            }

            // There is no try here, so connection or query errors reach the caller, unlike
            // ControlAccountNoAsync.
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    await conn.OpenAsync();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    comm.Parameters.AddWithValue("iban", iban);
                    // The parameter is added for both query forms. SQL Server accepts a declared
                    // parameter that the text does not use, so one parameter list serves both.
                    comm.Parameters.AddWithValue("erpCurrency", erpCurrency);
                    var r = await comm.ExecuteScalarAsync();
                    // ExecuteScalarAsync returns null when no row matches, and the IBANNO equality
                    // filter rules out a null column in a matching row, so a non-null value means
                    // a match.
                    retVal = r != null;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same check as ControlIbanAsync but on BANKAHESNO. Database errors are caught and logged
        /// here.
        /// </summary>
        public static async Task<bool> ControlAccountNoAsync(string accountNo, string currency)
        {
            Log.Write("Method çağrıldı.");
            bool retVal = false;
            short erpCurrency = Constant.CurrencyTypes.First(c => c.Value == currency).Key;
            string query = "SELECT TOP 1 BANKAHESNO, DOVIZTIPI FROM TBLBNKHESSABIT ";
            if (currency == "TL" || currency == "TRY")
            {
                query += "WHERE KILIT <> 'E' AND DURUM=0 AND BANKAHESNO = @accountNo AND DOVIZTIPI = 0";
            }
            else
            {
                query += "B INNER JOIN NETSIS..KUR K ON B.DOVIZTIPI=K.SIRA WHERE B.KILIT <> 'E' AND B.DURUM=0 AND B.BANKAHESNO = @accountNo AND K.NETSISSIRA = @erpCurrency";
            }

            try
            {
                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        await conn.OpenAsync();

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        comm.Parameters.AddWithValue("accountNo", accountNo);
                        comm.Parameters.AddWithValue("erpCurrency", erpCurrency);
                        var r = await comm.ExecuteScalarAsync();
                        retVal = r != null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            // False for both no match and a failed query, so callers cannot separate the two.
            return retVal;
        }

        /// <summary>
        /// Finds the ERP bank account code (NETHESKODU) of an open account by IBAN or account
        /// number in the given currency. It queries only when currency and at least one identifier
        /// are present.
        /// </summary>
        public static async Task<string> GetMatchedBankCodeByIbanOrAccountNoAsync(string ibanNo, string accountNo, string currency)
        {
            string code = string.Empty;

            // Example: ibanNo "" with accountNo "" skips the query and returns null. ibanNo ""
            // with accountNo "123" and currency "TL" queries by account number with DOVIZTIPI = 0.
            if ((!string.IsNullOrEmpty(ibanNo) || !string.IsNullOrEmpty(accountNo)) && !string.IsNullOrEmpty(currency))
            {
                // The currency lookup sits inside the guard but outside the try, so an unknown
                // currency code throws to the caller.
                short erpCurrency = Constant.CurrencyTypes.First(c => c.Value == currency).Key;
                string query = "SELECT TOP 1 NETHESKODU FROM TBLBNKHESSABIT ";
                if (currency == "TL" || currency == "TRY")
                {
                    query += "WHERE KILIT <> 'E' AND DURUM=0 AND DOVIZTIPI =0 AND ";
                }
                else
                {
                    query += "B INNER JOIN NETSIS..KUR K ON B.DOVIZTIPI=K.SIRA WHERE B.KILIT <> 'E' AND B.DURUM=0 AND K.NETSISSIRA = @erpCurrency AND ";
                }

                // IBAN wins when both are given: the account number is ignored unless ibanNo is
                // null or empty.
                string ibanOrAccountNo = ibanNo;
                if (!string.IsNullOrEmpty(ibanNo))
                {
                    query += "IBANNO = @ibanOrAccountNo";
                }
                else if (!string.IsNullOrEmpty(accountNo))
                {
                    query += "BANKAHESNO = @ibanOrAccountNo";
                    ibanOrAccountNo = accountNo;
                }

                try
                {
                    using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                    {
                        if (conn.State != System.Data.ConnectionState.Open)
                            await conn.OpenAsync().ConfigureAwait(false);

                        using (SqlCommand comm = new SqlCommand(query, conn))
                        {
                            // The identifier is trimmed, so stored values without surrounding
                            // spaces still match input such as " TR12 ".
                            comm.Parameters.AddWithValue("ibanOrAccountNo", ibanOrAccountNo?.Trim());
                            comm.Parameters.AddWithValue("erpCurrency", erpCurrency);

                            var r = await comm.ExecuteReaderAsync().ConfigureAwait(false);
                            // The loop keeps the last row read; TOP 1 limits it to at most one.
                            while (await r.ReadAsync().ConfigureAwait(false))
                            {
                                code = r["NETHESKODU"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Exception: " + ex.Message, LogStatus.Error);
                }
            }

            // Null stands for no match, a failed query, and an empty NETHESKODU alike.
            return code != string.Empty ? code : null;
        }

        /// <summary>
        /// Blocking twin of GetMatchedBankCodeByIbanOrAccountNoAsync with the same guard, query and
        /// results. A change to one needs the same change in the other.
        /// </summary>
        public static string GetMatchedBankCodeByIbanOrAccountNo(string ibanNo, string accountNo, string currency)
        {
            string code = string.Empty;

            if ((!string.IsNullOrEmpty(ibanNo) || !string.IsNullOrEmpty(accountNo)) && !string.IsNullOrEmpty(currency))
            {
                short erpCurrency = Constant.CurrencyTypes.First(c => c.Value == currency).Key;
                string query = "SELECT TOP 1 NETHESKODU FROM TBLBNKHESSABIT ";
                if (currency == "TL" || currency == "TRY")
                {
                    query += "WHERE KILIT <> 'E' AND DURUM=0 AND DOVIZTIPI =0 AND ";
                }
                else
                {
                    query += "B INNER JOIN NETSIS..KUR K ON B.DOVIZTIPI=K.SIRA WHERE B.KILIT <> 'E' AND B.DURUM=0 AND K.NETSISSIRA = @erpCurrency AND ";
                }

                string ibanOrAccountNo = ibanNo;
                if (!string.IsNullOrEmpty(ibanNo))
                {
                    query += "IBANNO = @ibanOrAccountNo";
                }
                else if (!string.IsNullOrEmpty(accountNo))
                {
                    query += "BANKAHESNO = @ibanOrAccountNo";
                    ibanOrAccountNo = accountNo;
                }

                try
                {
                    using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                    {
                        if (conn.State != System.Data.ConnectionState.Open)
                            conn.Open();

                        using (SqlCommand comm = new SqlCommand(query, conn))
                        {
                            comm.Parameters.AddWithValue("ibanOrAccountNo", ibanOrAccountNo?.Trim());
                            comm.Parameters.AddWithValue("erpCurrency", erpCurrency);

                            var r = comm.ExecuteReader();
                            while (r.Read())
                            {
                                code = r["NETHESKODU"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Exception: " + ex.Message, LogStatus.Error);
                }
            }

            return code != string.Empty ? code : null;
        }

        /// <summary>
        /// Finds a customer code (CARIKODU) in TBLCABNKSABIT by IBAN, or else by account number.
        /// There is no currency or lock filter, unlike the bank account matchers.
        /// </summary>
        public static async Task<string> GetMatchedCustomerCodeByIbanOrAccountNoAsync(string ibanNo, string accountNo)
        {
            string code = string.Empty;

            if (!string.IsNullOrEmpty(ibanNo) || !string.IsNullOrEmpty(accountNo))
            {
                string query = "SELECT TOP 1 CARIKODU FROM TBLCABNKSABIT WHERE ";
                string ibanOrAccountNo = ibanNo;
                if (!string.IsNullOrEmpty(ibanNo))
                {
                    query += "IBANNO = @ibanOrAccountNo";
                }
                else if (!string.IsNullOrEmpty(accountNo))
                {
                    query += "BANKAHESNO = @ibanOrAccountNo";
                    ibanOrAccountNo = accountNo;
                }

                try
                {
                    using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                    {
                        if (conn.State != System.Data.ConnectionState.Open)
                            await conn.OpenAsync().ConfigureAwait(false);

                        using (SqlCommand comm = new SqlCommand(query, conn))
                        {
                            comm.Parameters.AddWithValue("ibanOrAccountNo", ibanOrAccountNo?.Trim());

                            var r = await comm.ExecuteReaderAsync().ConfigureAwait(false);
                            while (await r.ReadAsync().ConfigureAwait(false))
                            {
                                code = r["CARIKODU"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Exception: " + ex.Message, LogStatus.Error);
                }
            }

            // Null for no match, a failed query, or a row whose CARIKODU is empty.
            return code != string.Empty ? code : null;
        }

        /// <summary>
        /// Joins the bank and branch codes with a dash when either is present. For example, ("12",
        /// "345") gives "12-345", ("", "345") gives "-345", and two empty values give "".
        /// </summary>
        public static string GetReceiverBankBranchCode(string oppositeBankCode, string oppositeBranchCode)
        {
            if (!string.IsNullOrEmpty(oppositeBankCode) || !string.IsNullOrEmpty(oppositeBranchCode))
                return string.Format("{0}-{1}", oppositeBankCode, oppositeBranchCode);

            return string.Empty;
        }

        /// <summary>
        /// Prefers the IBAN and falls back to the account number. For example, ("", "987") gives
        /// "987", and two empty values give "".
        /// </summary>
        public static string GetReceiverAccountIban(string oppositeIban, string oppositeAccountNo)
        {
            if (!string.IsNullOrEmpty(oppositeIban))
                return oppositeIban;
            else if (!string.IsNullOrEmpty(oppositeAccountNo))
                return oppositeAccountNo;

            return string.Empty;
        }

        /// <summary>
        /// Finds the ERP document number for a posted item by its unique id, using the voucher type
        /// stored for that id or, when none is stored, the type passed in.
        /// </summary>
        public static async Task<string> GetFicheNoByUniqueIdAsync(string uniqueId, TransactionVoucherType transactionVoucherType, string debitOrCredit)
        {
            Log.Write("GetFicheNoByUniqueIdAsync çağrıldı." +
                "uniqueId:" + uniqueId + " " +
                "transactionVoucherType:" + transactionVoucherType.ToString() + " " +
                "debitOrCredit:" + debitOrCredit);

            // A stored voucher type overrides the parameter, so the caller's type matters only for
            // ids with no stored entry.
            int voucherType = (await VoucherTypeTable.GetVoucherTypeAsync(uniqueId).ConfigureAwait(false)) ?? (int)transactionVoucherType;

            // if its a check or bill could contains senet or check
            string ficheNo = string.Empty;
            // Cheques and notes are looked up in the voucher number map first. A credit side
            // ("Credit", "Alacak" or "A") gives detail 1 for a cheque and 3 for a note; any other
            // value gives 2 or 4.
            if (voucherType == (int)TransactionVoucherType.CekFisi || voucherType == (int)TransactionVoucherType.SenetFisi)
            {
                int voucherTypeDetail = 1;
                if (voucherType == (int)TransactionVoucherType.CekFisi)
                    voucherTypeDetail = debitOrCredit == "Credit" || debitOrCredit == "Alacak" || debitOrCredit == "A" ? 1 : 2;

                if (voucherType == (int)TransactionVoucherType.SenetFisi)
                    voucherTypeDetail = debitOrCredit == "Credit" || debitOrCredit == "Alacak" || debitOrCredit == "A" ? 3 : 4;

                // VoucherNumberMap.Instance is built from the connection string and logger on each
                // call.
                var voucherNumberMap = eLogoBanking.Common.ExternalTables.VoucherNumberMap.Instance(AppSettings.DbInfo.Connection, Log);
                var erpUniqueId = voucherNumberMap.GetVoucherNumberMap(uniqueId, voucherType, voucherTypeDetail);
                Log.Write("GetFicheNoByUniqueIdAsync (Check-Bill) erpUniqueId:" + erpUniqueId);
                if (!string.IsNullOrEmpty(erpUniqueId))
                {
                    // When a mapping exists, the method returns uniqueId itself; the mapped ERP
                    // number only appears in the log line above.
                    return uniqueId;
                }
            }

            // Default path: the bank movement tagged with this id in YEDEK15, which the posting
            // methods set, leads through ENTEGREFKEY to the transfer log row's REFERANSNO.
            var query = "SELECT REFERANSNO FROM TBLBNKLOGTRA logtra INNER JOIN TBLBNKHESTRA hestra ON logtra.ENTEGREFKEY = hestra.ENTEGREFKEY WHERE hestra.YEDEK15=@uniqueId";

            // Debit or credit advices and credit card advices have no transfer log row, so BELGENO
            // is read from the bank movement itself.
            if (voucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu || voucherType == (int)TransactionVoucherType.KrediKartiDekontu)
            {
                query = "SELECT TOP 1 BELGENO AS REFERANSNO FROM TBLBNKHESTRA WHERE YEDEK15=@uniqueId";
            }
            Log.Write("GetFicheNoByUniqueIdAsync query" + query);
            try
            {
                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        await conn.OpenAsync().ConfigureAwait(false);

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        comm.Parameters.AddWithValue("uniqueId", uniqueId);

                        using (SqlDataReader r = await comm.ExecuteReaderAsync().ConfigureAwait(false))
                        {
                            // With several movements under one id, the last row read wins.
                            while (await r.ReadAsync().ConfigureAwait(false))
                            {
                                ficheNo = r["REFERANSNO"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            // Returns an empty string, not null, when nothing matches or the query fails, unlike
            // the Matched* methods.
            return ficheNo;
        }

        public static bool IsLocalCurrency(string currency)
        {
            return true;
        }

        /// <summary>
        /// Asks the configured service for an exchange rate of the currency on a date and returns
        /// it as a double. It blocks until the reply arrives.
        /// </summary>
        public static double GetExchangeRateFromTCMB(string currency = null, DateTime? dateTime = null)
        {
            var tcmbCurrencyRequest = new TCMBCurrencyRequest
            {
                BuyingOrSelling = "A",
                PresentCurrency = currency,
                DateOfExchangeRate = dateTime ?? DateTime.Now,
                TargetCurrency = "YTL",
                ResponseType = "json"
            };

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Log.Write("Method çağrıldı.");

            // The rate comes from the service at Connection plus "tcmb", not from a direct outside
            // call.
            string postUrl = AppSettings.LoginSettings.Connection + "tcmb";
            string postData = JsonConvert.SerializeObject(tcmbCurrencyRequest);

            var httpRequestMessage = new HttpRequestMessage
            {
                Content = new StringContent(postData, Encoding.UTF8, "application/json"),
                RequestUri = new Uri(postUrl),
                Method = HttpMethod.Post
            };

            Log.Write("Request: " + postData);
            double currencyValue;

            try
            {
                var response = client.SendAsync(httpRequestMessage);
                // Result waits synchronously on both the send and the read, because the callers
                // here are synchronous methods.
                string result = response.Result.Content.ReadAsStringAsync().Result;

                // The service replies with a JSON string that is parsed using en-EN culture, so
                // "." is the decimal separator. For example, a JSON string holding 32.5 yields
                // 32.5 whatever the machine's culture is.
                currencyValue = Convert.ToDouble(JsonConvert.DeserializeObject<string>(result), CultureInfo.CreateSpecificCulture("en-EN"));

                Log.Write($"Response: {currencyValue}");
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
                // Rethrows after logging, so the voucher posting methods that call this turn the
                // failure into their returned error message.
                throw;
            }

            return currencyValue;
        }

        /// <summary>
        /// Builds a JSON summary of debit and credit totals and cash register balances for a date
        /// range given by name. It returns an empty string if a query fails.
        /// </summary>
        public static async Task<string> GetApproximateDataAsync(string dateRange)
        {
            Log.Write("Method çağrıldı.");

            var approximateData = new ApproximateData();
            string result = string.Empty;
            DateTime date = DateTime.Now;
            DateTime firstDayOfTheMonth = new DateTime(date.Year, date.Month, 1);
            // Example: for any day in a 30-day month, the first day is day 1, AddMonths(1) gives
            // day 1 of the next month, and subtracting one day gives day 30.
            DateTime lastDayOfTheMonth = firstDayOfTheMonth.AddMonths(1).AddDays(-1);
            // The week runs Monday to Sunday; DayOfWeek counts Sunday as 0.
            int daysSinceMonday = ((int)date.DayOfWeek + 6) % 7;
            // Example: on a Wednesday, DayOfWeek is 3 and (3+6)%7 = 2, so the week starts two days
            // back and ends four days ahead. On a Sunday, (0+6)%7 = 6 gives six days back and zero
            // ahead.
            string firstDayOfTheWeek = date.AddDays(-daysSinceMonday).ToShortDateString();
            string lastDayOfTheWeek = date.AddDays(6 - daysSinceMonday).ToShortDateString();
            string whereClause = string.Empty;
            string whereClauseDebtCredit = string.Empty;
            // Accepts "toDay", "toWeek", "toMonth" and "All". Any other value is treated like
            // "All", with no extra date filter.
            switch (dateRange)
            {
                case "toDay":
                    // SQL Server style 103 reads day/month/year, so these bounds are read as
                    // intended only when the current culture's short date uses that order.
                    whereClause = " AND (TARIH >= CONVERT(dateTime, '" + DateTime.Today.ToShortDateString() + "', 103))";
                    whereClauseDebtCredit = " AND (B.TARIH >= CONVERT(dateTime, '" + DateTime.Today.ToShortDateString() + "', 103))";
                    break;

                case "toWeek":
                    // The TARIH filter goes into the customer movement and cash queries. The
                    // B.TARIH copy goes into the bank movement part, which uses the alias B.
                    whereClause = " AND (TARIH >= CONVERT(dateTime, '" + firstDayOfTheWeek + "', 103)) AND (TARIH <= CONVERT(dateTime, '" + lastDayOfTheWeek + "', 103))";
                    whereClauseDebtCredit = " AND (B.TARIH >= CONVERT(dateTime, '" + firstDayOfTheWeek + "', 103)) AND (B.TARIH <= CONVERT(dateTime, '" + lastDayOfTheWeek + "', 103))";
                    break;

                case "toMonth":
                    whereClause = " AND (TARIH >= CONVERT(dateTime, '" + firstDayOfTheMonth.ToString() + "', 103)) AND (TARIH <= CONVERT(dateTime, '" + lastDayOfTheMonth.ToString() + "', 103))";
                    whereClauseDebtCredit = " AND (B.TARIH >= CONVERT(dateTime, '" + firstDayOfTheMonth.ToString() + "', 103)) AND (B.TARIH <= CONVERT(dateTime, '" + lastDayOfTheMonth.ToString() + "', 103))";
                    break;

                // whereClauseDebtCredit already starts empty, so this branch only needs to clear
                // whereClause.
                case "All":
                default:
                    whereClause = string.Empty;
                    break;
            }

            try
            {
                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        await conn.OpenAsync().ConfigureAwait(false);

                    // Sums customer movements up to today, plus bank movements that have no
                    // customer movement with the same integration key. Each bank row is split into
                    // BORC or ALACAK by its BA flag, and the outer SELECT adds the two parts
                    // together.
                    using (SqlCommand comm = new SqlCommand(@"SELECT SUM(XX.BORC) AS BORC ,SUM(XX.ALACAK) AS ALACAK FROM
                                                            (
                                                            SELECT ISNULL(SUM(BORC),0) BORC, ISNULL(SUM(ALACAK),0) ALACAK FROM TBLCAHAR
                                                            WHERE TARIH<= CONVERT(DATE, GETDATE())" + whereClause + @"UNION ALL
                                                            SELECT ISNULL(SUM(CASE WHEN BA='B' THEN TUTAR ELSE 0 END),0) BORC, ISNULL(SUM(CASE WHEN BA='A' THEN TUTAR ELSE 0 END),0) ALACAK FROM TBLBNKHESTRA B LEFT OUTER JOIN TBLCAHAR C ON ISNULL(B.ENTEGREFKEY,'AA')=ISNULL(C.ENT_REF_KEY,'BB')
                                                            WHERE C.ENT_REF_KEY IS NULL AND B.TARIH<= CONVERT(DATE, GETDATE()) " + whereClauseDebtCredit + ")XX", conn))
                    {
                        SqlDataReader dr;
                        dr = await comm.ExecuteReaderAsync().ConfigureAwait(false);

                        if (await dr.ReadAsync().ConfigureAwait(false))
                        {
                            // The totals are kept as the database's string form, not as formatted
                            // numbers.
                            approximateData.CreditBalance = dr["ALACAK"] == null ? "0.00000000" : dr["ALACAK"].ToString();
                            approximateData.Debt = dr["BORC"] == null ? "0.00000000" : dr["BORC"].ToString();
                        }

                        dr.Close();
                    }

                    // Adds each cash register's stored opening balance to its movements up to now.
                    // Rows with IO 'G' count positive and all others negative, and the final
                    // SELECT sums all registers.
                    using (SqlCommand comm = new SqlCommand(@"WITH Q AS
                                                            (
                                                            SELECT TBLKASAMAS.KSMAS_KOD KASA_KODU,ISNULL(TBLKASAMAS.KSSONDEV_T,0)+ISNULL(X.TOPLAMTUTAR,0)TOPLAMTUTAR FROM TBLKASAMAS WITH (NOLOCK)
                                                            LEFT OUTER JOIN
                                                            (SELECT K.KSMAS_KOD,SUM( + (CASE WHEN IO='G' THEN (ISNULL(TUTAR,  0 ) ) ELSE (ISNULL((-1)*TUTAR,  0 ) ) END)) TOPLAMTUTAR FROM TBLKASA K WITH (NOLOCK)
                                                            INNER JOIN TBLKASAMAS MAS ON K.KSMAS_KOD=MAS.KSMAS_KOD
                                                            WHERE TARIH<=GETDATE()" + whereClause + @" GROUP BY K.KSMAS_KOD)X  ON X.KSMAS_KOD=TBLKASAMAS.KSMAS_KOD)
                                                            SELECT SUM(TOPLAMTUTAR) FROM Q", conn))
                    {
                        var bankTitle = await comm.ExecuteScalarAsync().ConfigureAwait(false);
                        // A null or empty scalar becomes a fixed zero string.
                        approximateData.BankTitle = string.IsNullOrEmpty(bankTitle?.ToString()) ? "0.00000000" : bankTitle?.ToString();
                    }
                }

                // result is set only after both queries succeed. On an exception it stays empty,
                // while the log below still shows whatever values were filled.
                result = JsonConvert.SerializeObject(approximateData);
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            Log.Write(@"Response
{
  ""Borc"": """ + approximateData.Debt + @""",
  ""Alacak"": """ + approximateData.CreditBalance + @""",
  ""Banka"": """ + approximateData.BankTitle + @"""
}");

            return result;
        }

        /// <summary>
        /// Chooses an ERP form and its parameters from the item's voucher type and opens it for
        /// viewing or, when isForChange is true, for editing.
        /// </summary>
        internal static void OpenErpSlip(NetsisAccountSummaryData accountSummaryItem, string netHesCode, bool isForChange)
        {
            // The debit flag "B" becomes "1" for the form; any other value becomes "0".
            string debtOrCredit = accountSummaryItem.DebitOrCredit == "B" ? "1" : "0";
            AppHelper.ModeTypes modeType = isForChange ? AppHelper.ModeTypes.Update : AppHelper.ModeTypes.Show;
            List<string> parameters = new List<string>();
            int subFormId = 2;
            // Voucher types not handled below open form 37/2 with no parameters.
            int mainFormId = 37;
            if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.Havale)
            {
                // The transfer log row's IslemTipi picks sub form 13 when it is 0 and 14
                // otherwise. A missing log row also reads as 0 and gives 13.
                subFormId = GetBankaLogTra(accountSummaryItem.ErpFicheNo).IslemTipi == 0 ? 13 : 14;
                parameters.Add(debtOrCredit);
                parameters.Add(netHesCode);
                parameters.Add(accountSummaryItem.ErpFicheNo);
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.HavaleEftVirman)
            {
                subFormId = 15;
                parameters.Add(debtOrCredit);
                parameters.Add(netHesCode);
                parameters.Add(accountSummaryItem.ErpFicheNo);
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu || accountSummaryItem.VoucherType == (int)TransactionVoucherType.KrediKartiDekontu)
            {
                mainFormId = 11;
                // The form is keyed by the series and number of the first advice line. An
                // ErpFicheNo with no advice lines makes FirstOrDefault return null, and the next
                // line throws.
                var dekoTraDetail = GetDekoTra(accountSummaryItem.ErpFicheNo).FirstOrDefault();
                parameters.Add(dekoTraDetail.SeriNo);
                parameters.Add(dekoTraDetail.DekontNo.ToString());
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.CekFisi)
            {
                // Several numbers joined by ';' pass no number, so the form opens without a
                // specific document.
                if (!accountSummaryItem.ErpCheckBillNo.Contains(";"))
                {
                    parameters.Add(accountSummaryItem.ErpCheckBillNo);
                }

                // "A" opens form 9; any other side opens form 10.
                mainFormId = accountSummaryItem.DebitOrCredit == "A" ? 9 : 10;
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.SenetFisi)
            {
                if (!accountSummaryItem.ErpCheckBillNo.Contains(";"))
                {
                    parameters.Add(accountSummaryItem.ErpCheckBillNo);
                }

                // "A" opens form 7; any other side opens form 8.
                mainFormId = accountSummaryItem.DebitOrCredit == "A" ? 7 : 8;
            }

            // subFormId is still 2 here for advices, cheques and notes.
            AppHelper.Instance().OpenNetsisForm(mainFormId, subFormId, parameters, modeType);
        }

        /// <summary>
        /// Returns every advice line of the advices linked to the bank movement whose BELGENO
        /// equals fisNo. It returns an empty list when nothing matches.
        /// </summary>
        public static List<DekoTraDetail> GetDekoTra(string fisNo)
        {
            Log.Write("Method çağrıldı.");

            var dekontraDetailList = new List<DekoTraDetail>();
            try
            {
                // The CTE finds the series and number of each advice joined by ENTEGREFKEY to that
                // movement. The outer join then returns all lines of those advices, not only the
                // linked line.
                var query = @";WITH Dekontlar as
                                (
                                    SELECT dekotra.SERI_NO as seriNo, dekotra.DEKONT_NO as dekontNo FROM TBLDEKOTRA dekotra
                                    INNER JOIN TBLBNKHESTRA hestra on dekotra.ENTEGREFKEY = hestra.ENTEGREFKEY
                                    WHERE hestra.BELGENO = @fisNo
                                )
                                SELECT dekoTra.*FROM Dekontlar dekont
                                INNER JOIN TBLDEKOTRA dekoTra on dekoTra.DEKONT_NO = dekontNo AND dekoTra.SERI_NO = seriNo";
                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        conn.Open();

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        comm.Parameters.AddWithValue("fisNo", fisNo);

                        var r = comm.ExecuteReader();
                        DekoTraDetail dekoTraDetail;
                        while (r.Read())
                        {
                            dekoTraDetail = new DekoTraDetail();

                            dekoTraDetail.SeriNo = r["SERI_NO"].ToString();
                            // Convert.ToInt32 throws on a null or non-numeric column. The catch
                            // then returns the rows read so far as a partial list.
                            dekoTraDetail.DekontNo = Convert.ToInt32(r["DEKONT_NO"].ToString());
                            dekoTraDetail.SiraNo = Convert.ToInt32(r["SIRA_NO"].ToString());
                            dekoTraDetail.FisNo = r["FISNO"].ToString();
                            dekoTraDetail.EntegrefKey = r["ENTEGREFKEY"].ToString();
                            dekoTraDetail.CM = r["C_M"].ToString();
                            dekoTraDetail.Kod = r["KOD"].ToString();
                            dekoTraDetail.ProjeKodu = r["PROJE_KODU"].ToString();
                            dekoTraDetail.PlasiyerKodu = r["PLASIYER"].ToString();
                            dekoTraDetail.MuhRefKodu = r["REFERANS"].ToString();
                            dekoTraDetail.ACIKLAMA1 = r["ACIKLAMA1"].ToString();
                            dekoTraDetail.ACIKLAMA2 = r["ACIKLAMA2"].ToString();

                            dekontraDetailList.Add(dekoTraDetail);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return dekontraDetailList;
        }

        /// <summary>
        /// Reads the transfer log row whose REFERANSNO equals fisNo. It returns an empty detail
        /// with numeric fields at 0 when no row matches or the read fails.
        /// </summary>
        public static BankLogTraDetail GetBankaLogTra(string fisNo)
        {
            Log.Write("Method çağrıldı.");

            var bankLogTraDetail = new BankLogTraDetail();
            try
            {
                var query = "SELECT * FROM TBLBNKLOGTRA WHERE REFERANSNO = @fisNo";
                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        conn.Open();

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        // A null number is sent as an empty string, so the query runs and simply
                        // finds nothing.
                        comm.Parameters.AddWithValue("fisNo", fisNo ?? string.Empty);

                        var r = comm.ExecuteReader();
                        // With several matching rows, the fields of the last row read win.
                        while (r.Read())
                        {
                            bankLogTraDetail.IslemTipi = Convert.ToInt32(r["ISLEMTIPI"].ToString());
                            bankLogTraDetail.KarsiHesKod = r["KARSIHESKOD"].ToString();
                            bankLogTraDetail.BA = r["BA"].ToString();
                            bankLogTraDetail.PlasiyerKodu = r["PLASIYERKODU"].ToString();
                            bankLogTraDetail.MuhRefKod = r["MUHREFKOD"].ToString();
                            bankLogTraDetail.ProjeKodu = r["PROJEKODU"].ToString();
                            bankLogTraDetail.Tutar = Convert.ToDouble(r["TUTAR"].ToString());
                            bankLogTraDetail.DovizTipi = Convert.ToInt32(r["DOVIZTIPI"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return bankLogTraDetail;
        }
        /// <summary>
        /// Lists cheques or notes whose SC_SONDUR is 'B' from the table for the given kind, with an
        /// optional series filter. It returns an empty or partial list on error.
        /// </summary>
        internal static List<CheckBillModel> GetCheckBills(TCekSenType cekSenType, string checkSeriNo = null)
        {
            var checkBills = new List<CheckBillModel>();
            try
            {
                // The table name is the enum name without its first two characters; for example,
                // csBCEK reads TBLBCEK.
                var query = $"SELECT * FROM TBL{cekSenType.ToString().Substring(2)} WHERE SC_SONDUR='B' AND ";
                // The B kinds filter on SC_YERI 'C', and the others on 'T'.
                if (cekSenType == TCekSenType.csBCEK || cekSenType == TCekSenType.csBSEN)
                {
                    query += " SC_YERI = 'C'";
                }
                else
                {
                    query += " SC_YERI = 'T'";
                }

                if (!string.IsNullOrEmpty(checkSeriNo))
                {
                    query += " AND CEKSERI=@checkSeriNo";
                }

                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        conn.Open();

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        // The parameter is always declared, so it is present whether or not the
                        // series clause was appended.
                        comm.Parameters.AddWithValue("checkSeriNo", checkSeriNo ?? string.Empty);

                        var r = comm.ExecuteReader();
                        while (r.Read())
                        {
                            checkBills.Add(new CheckBillModel
                            {
                                CheckBillNo = r["SC_NO"].ToString(),
                                DueDate = Convert.ToDateTime(r["VADETRH"]),
                                Amount = Convert.ToDouble(r["TUTAR"]),
                                PlasiyerCode = r["PLASIYER_KODU"].ToString(),
                                ProjectCode = r["PROJE_KODU"].ToString(),
                                MuhRefCode = r["REFKOD"].ToString(),
                                SeriNo = r["CEKSERI"].ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return checkBills;
        }

        /// <summary>
        /// Adds the receiver's bank details to the customer's bank card in TBLCABNKSABIT through
        /// the kernel, unless an identical row already exists or the IBAN is invalid.
        /// </summary>
        internal static void UpdateCustomerCard(NetsisAccountSummaryData accountSummaryItem)
        {
            Log.Write("Method çağrıldı.");

            Kernel kernel = new Kernel();
            Sirket sirket = null;
            NetRS netRS = null;
            try
            {
                // Logs in through the kernel with the trusted upkey as hash code and the firm's
                // SSO token; the password argument is empty.
                string tokenHashCode = AppHelper.Instance().GetNetsisTrustedUpkey();
                kernel.HashCode = tokenHashCode;
                sirket = kernel.yeniSirketWithToken(
                    TVTTipi.vtMSSQL,
                    AppSettings.DbInfo.DatabaseName,
                    AppSettings.DbInfo.Username,
                    AppSettings.DbInfo.Password,
                    AppSettings.FirmInfo.Username,
                    "",
                    AppSettings.FirmInfo.SSOToken, AppSettings.FirmInfo.Branch,
                    true);

                netRS = kernel.yeniNetRS(sirket);
                // The branch is an integer, so the query is built safely by concatenation. The
                // loop keeps the last row's ISLETME_KODU, and the value stays 0 if there are no
                // rows.
                netRS.Ac("SELECT ISLETME_KODU FROM TBLSUBELER WHERE SUBE_KODU=-1 OR SUBE_KODU=" + AppSettings.FirmInfo.Branch.ToString());
                int islKodu = 0;
                while (!netRS.EOF)
                {
                    islKodu = netRS.FieldByName("ISLETME_KODU").AsInteger;
                    netRS.SonrakiK();
                }

                // Keeps only the last four characters of a longer bank code; for example,
                // "000123456" becomes "3456".
                if (!string.IsNullOrEmpty(accountSummaryItem.ReceiverBankCode) && accountSummaryItem.ReceiverBankCode.Length > 4)
                {
                    accountSummaryItem.ReceiverBankCode = accountSummaryItem.ReceiverBankCode.Substring(accountSummaryItem.ReceiverBankCode.Length - 4);
                }

                // The currency code is parsed as a CurrencyType enum name. An unknown name throws
                // ArgumentException, and the catch then skips the insert.
                int currencyType = (int)Enum.Parse(typeof(Enums.CurrencyType), accountSummaryItem.Currency);

                // The SELECT looks for a row identical in every column the INSERT would write.
                // Text values are doubled-quote escaped because the statement is formatted, not
                // parameterized.
                var insertQuery = string.Format(
                    "SELECT TOP 1 * FROM TBLCABNKSABIT WHERE ISLETME_KODU={0} AND CARIKODU='{1}' AND BANKAKODU='{2}' AND SUBEKODU='{3}' AND BANKAHESNO ='{4}' AND DEFAULTMU='{5}' AND IBANNO='{6}' AND YEDEK3={7}",
                    islKodu,
                    EscapeSqlLiteral(accountSummaryItem.ErpCustomerCode),
                    EscapeSqlLiteral(accountSummaryItem.ReceiverBankCode),
                    EscapeSqlLiteral(accountSummaryItem.ReceiverBranchCode),
                    EscapeSqlLiteral(accountSummaryItem.ReceiverAccountNo),
                    "H",
                    EscapeSqlLiteral(accountSummaryItem.ReceiverIban?.Trim()),
                    currencyType);

                netRS.Ac(insertQuery);
                string custCode = string.Empty;
                bool recordExist = true;
                // custCode stays empty unless an identical row was found.
                while (!netRS.EOF)
                {
                    recordExist = true;
                    custCode = netRS.FieldByName("CARIKODU").AsString;
                    netRS.SonrakiK();
                }

                // A non-empty IBAN that fails IsIbanMatch blocks the insert.
                if (!string.IsNullOrEmpty(accountSummaryItem.ReceiverIban) && !CommonHelper.IsIbanMatch(accountSummaryItem.ReceiverIban.Trim()))
                {
                    recordExist = false;
                }

                // The insert runs when no identical row came back (or its CARIKODU is empty) and
                // the IBAN is empty or valid; `&` evaluates both sides.
                if (string.IsNullOrEmpty(custCode) & recordExist)
                {
                    insertQuery = string.Format("INSERT INTO TBLCABNKSABIT(ISLETME_KODU,CARIKODU,BANKAKODU,SUBEKODU,BANKAHESNO,DEFAULTMU,IBANNO,YEDEK3) " +
                "VALUES({0},'{1}','{2}','{3}','{4}','{5}','{6}',{7})",
                islKodu,
                EscapeSqlLiteral(accountSummaryItem.ErpCustomerCode),
                EscapeSqlLiteral(accountSummaryItem.ReceiverBankCode),
                EscapeSqlLiteral(accountSummaryItem.ReceiverBranchCode),
                EscapeSqlLiteral(accountSummaryItem.ReceiverAccountNo),
                "H",
                EscapeSqlLiteral(accountSummaryItem.ReceiverIban?.Trim()),
                currencyType);

                    netRS.Calistir(insertQuery);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }
            finally
            {
                // Objects made from the kernel are released before the library is freed and the
                // kernel itself is released. An object left null by a failed login is skipped.
                if (netRS != null)
                    Marshal.ReleaseComObject(netRS);

                if (sirket != null)
                    Marshal.ReleaseComObject(sirket);

                kernel.FreeNetsisLibrary();
                Marshal.ReleaseComObject(kernel);
            }
        }

        /// <summary>
        /// Writes the receiver's IBAN and/or account number onto the ERP bank account ErpBankCode,
        /// but only when that account's currency matches the item's.
        /// </summary>
        internal static void UpdateBankCard(NetsisAccountSummaryData accountSummaryItem)
        {
            Log.Write("Method çağrıldı");

            Kernel kernel = new Kernel();
            Sirket sirket = null;
            NetRS netRS = null;
            try
            {
                string tokenHashCode = AppHelper.Instance().GetNetsisTrustedUpkey();
                kernel.HashCode = tokenHashCode;
                sirket = kernel.yeniSirketWithToken(
                    TVTTipi.vtMSSQL,
                    AppSettings.DbInfo.DatabaseName,
                    AppSettings.DbInfo.Username,
                    AppSettings.DbInfo.Password,
                    AppSettings.FirmInfo.Username,
                    "",
                    AppSettings.FirmInfo.SSOToken, AppSettings.FirmInfo.Branch,
                    true);

                netRS = kernel.yeniNetRS(sirket);

                int currencyType = (int)Enum.Parse(typeof(Enums.CurrencyType), accountSummaryItem.Currency);

                var insertQuery = string.Empty;
                int currency = 0;
                // A CurrencyType value of 0 is compared as 0. Any other value is mapped through
                // NETSIS..KUR from NETSISSIRA to SIRA, the form stored in DOVIZTIPI.
                if (currencyType != 0)
                {
                    currency = GetNetsisCurrencyNumber(currencyType);
                }

                // An unknown ErpBankCode gives DovizTipi 0, so a local-currency item still passes
                // the check below; the UPDATE then matches no row.
                var bnkHesSabitDetail = GetBnkHesSabitDetailFromBankCode(accountSummaryItem.ErpBankCode);
                if (bnkHesSabitDetail.DovizTipi == currency)
                {
                    // Both fields are written when the IBAN is valid and the account number is
                    // non-empty and not all zeros. Otherwise only the valid one is written, and if
                    // neither is valid nothing is written.
                    if (!string.IsNullOrEmpty(accountSummaryItem.ReceiverIban) &&
                        CommonHelper.IsIbanMatch(accountSummaryItem.ReceiverIban.Trim()) &&
                        !string.IsNullOrEmpty(accountSummaryItem.ReceiverAccountNo) &&
                        !CommonHelper.IsAllCharactersZero(accountSummaryItem.ReceiverAccountNo))
                    {
                        insertQuery = string.Format("UPDATE TBLBNKHESSABIT SET IBANNO='{0}',BANKAHESNO='{1}' WHERE NETHESKODU='{2}'",
                            EscapeSqlLiteral(accountSummaryItem.ReceiverIban.Trim()),
                            EscapeSqlLiteral(accountSummaryItem.ReceiverAccountNo.Trim()),
                            EscapeSqlLiteral(accountSummaryItem.ErpBankCode));
                    }
                    else if (!string.IsNullOrEmpty(accountSummaryItem.ReceiverIban) && CommonHelper.IsIbanMatch(accountSummaryItem.ReceiverIban.Trim()))
                    {
                        insertQuery = string.Format("UPDATE TBLBNKHESSABIT SET IBANNO='{0}' WHERE NETHESKODU='{1}'",
                            EscapeSqlLiteral(accountSummaryItem.ReceiverIban.Trim()),
                            EscapeSqlLiteral(accountSummaryItem.ErpBankCode));
                    }
                    else if (!string.IsNullOrEmpty(accountSummaryItem.ReceiverAccountNo) && !CommonHelper.IsAllCharactersZero(accountSummaryItem.ReceiverAccountNo))
                    {
                        insertQuery = string.Format("UPDATE TBLBNKHESSABIT SET BANKAHESNO='{0}' WHERE NETHESKODU='{1}'",
                            EscapeSqlLiteral(accountSummaryItem.ReceiverAccountNo.Trim()),
                            EscapeSqlLiteral(accountSummaryItem.ErpBankCode));
                    }

                    // No statement runs when neither field qualified.
                    if (!string.IsNullOrEmpty(insertQuery))
                    {
                        netRS.Calistir(insertQuery);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }
            finally
            {
                if (netRS != null)
                    Marshal.ReleaseComObject(netRS);

                if (sirket != null)
                    Marshal.ReleaseComObject(sirket);

                kernel.FreeNetsisLibrary();
                Marshal.ReleaseComObject(kernel);
            }
        }

        /// <summary>
        /// Posts a two-line bank debit/credit advice: a bank line on netHesCode and an accounting
        /// line on AccountingCode, on opposite sides. It returns "" on success and an error message
        /// otherwise; the value passed in for retValBankaBorcAlacak is never returned.
        /// </summary>
        internal static string BankaBorcAlacakFisiOlustur(NetsisAccountSummaryData accountSummaryItem, string netHesCode, string retValBankaBorcAlacak, string krediKartAck)
        {
            Log.Write("Method çağrıldı");

            bool blnBankaDekont = false;
            string bankaDekontEntegRefKey = string.Empty;
            bool blnGiderDekont = false;
            string giderDekontEntegRefKey = string.Empty;
            Kernel kernel = new Kernel();
            Sirket sirket = null;
            Dekont bankaDekont = null;
            NetRS netRS = null;
            try
            {
                string tokenHashCode = AppHelper.Instance().GetNetsisTrustedUpkey();
                kernel.HashCode = tokenHashCode;
                sirket = kernel.yeniSirketWithToken(
                    TVTTipi.vtMSSQL,
                    AppSettings.DbInfo.DatabaseName,
                    AppSettings.DbInfo.Username,
                    AppSettings.DbInfo.Password,
                    AppSettings.FirmInfo.Username,
                    "",
                    AppSettings.FirmInfo.SSOToken,
                    AppSettings.FirmInfo.Branch,
                    true);

                netRS = kernel.yeniNetRS(sirket);

                int currency = 0;
                double rate = 1;
                // GeneralExplanation is preferred, and Description is used when it is null or
                // empty.
                string generalExplanation = string.IsNullOrEmpty(accountSummaryItem.GeneralExplanation) ? accountSummaryItem.Description : accountSummaryItem.GeneralExplanation;
                bankaDekont = kernel.yeniDekont(sirket);
                bankaDekont.Seri_No = accountSummaryItem.DekontSeriNo;
                bankaDekont.Kod = netHesCode;

                bankaDekont.C_M = "B";
                // The bank line takes the opposite side of the item: "A" becomes "B" and anything
                // else becomes "A". The accounting line below keeps the item's side.
                bankaDekont.B_A = accountSummaryItem.DebitOrCredit == "A" ? "B" : "A";
                bankaDekont.ValorGun = 0;
                bankaDekont.ValorTrh = accountSummaryItem.Date.Date;
                // The absolute amount is used, so -250 and 250 both post 250; the side carries the
                // direction.
                bankaDekont.Tutar = accountSummaryItem.Amount < 0 ? accountSummaryItem.Amount * -1 : accountSummaryItem.Amount;
                bankaDekont.Tarih = accountSummaryItem.Date.Date;
                bankaDekont.Plasiyer = accountSummaryItem.PlasiyerCode;
                bankaDekont.Proje_Kodu = accountSummaryItem.ProjectCode;
                bankaDekont.Referans = accountSummaryItem.MuhRefCode;
                // Descriptions are cut to 50 characters; a 60-character text keeps its first 50.
                bankaDekont.Aciklama1 = generalExplanation.Length > 50 ? generalExplanation.Substring(0, 50) : generalExplanation;
                bankaDekont.Aciklama2 = krediKartAck;

                // Foreign example: 100 USD at a rate of 30 gives DOVTUT 100 and Tutar 3000 in
                // local currency, with DovTL "D".
                if (accountSummaryItem.Currency != "TL" && accountSummaryItem.Currency != "TRY")
                {
                    currency = GetNetsisCurrencyNumber((int)Enum.Parse(typeof(Enums.CurrencyType), accountSummaryItem.Currency));
                    bankaDekont.DOVTIP = currency;
                    // The rate is fetched once here and reused for the second line, so both lines
                    // convert at the same rate.
                    rate = GetExchangeRateFromTCMB(accountSummaryItem.Currency, accountSummaryItem.Date);
                    bankaDekont.DOVTUT = bankaDekont.Tutar;
                    bankaDekont.Tutar = bankaDekont.Tutar * rate;
                    bankaDekont.DovTL = "D";
                }
                else
                {
                    bankaDekont.DovTL = "T";
                }

                // BDekont adds the bank line. Its integration key is kept for tagging the bank
                // movement and for deleting the line during compensation.
                blnBankaDekont = bankaDekont.BDekont(TDekOpr.doEkle);
                bankaDekontEntegRefKey = bankaDekont.Entegrefkey;

                // The same Dekont object is reused for the accounting line, so each field is set
                // again rather than left from the first line.
                bankaDekont.Seri_No = accountSummaryItem.DekontSeriNo;
                bankaDekont.Kod = accountSummaryItem.AccountingCode;

                bankaDekont.C_M = "M";
                bankaDekont.B_A = accountSummaryItem.DebitOrCredit;
                bankaDekont.ValorGun = 0;
                bankaDekont.ValorTrh = accountSummaryItem.Date.Date;
                bankaDekont.Tutar = accountSummaryItem.Amount < 0 ? accountSummaryItem.Amount * -1 : accountSummaryItem.Amount;
                bankaDekont.Tarih = accountSummaryItem.Date.Date;
                bankaDekont.Plasiyer = accountSummaryItem.PlasiyerCode;
                bankaDekont.Proje_Kodu = accountSummaryItem.ProjectCode;
                bankaDekont.Referans = accountSummaryItem.MuhRefCode;
                bankaDekont.Aciklama1 = generalExplanation.Length > 50 ? generalExplanation.Substring(0, 50) : generalExplanation;
                bankaDekont.Aciklama2 = krediKartAck;

                if (accountSummaryItem.Currency != "TL" && accountSummaryItem.Currency != "TRY")
                {
                    // currency and rate come from the first line. For local currency, rate stays 1
                    // and this branch is not taken.
                    bankaDekont.DOVTIP = currency;
                    bankaDekont.DOVTUT = bankaDekont.Tutar;
                    bankaDekont.Tutar = bankaDekont.Tutar * rate;
                    bankaDekont.DovTL = "D";
                }
                else
                {
                    bankaDekont.DovTL = "T";
                }

                // MDekont adds the accounting line as a separate entry with its own integration
                // key.
                blnGiderDekont = bankaDekont.MDekont(TDekOpr.doEkle);
                giderDekontEntegRefKey = bankaDekont.Entegrefkey;
                // An empty string means success; the fixed message is used when either add
                // returned false.
                retValBankaBorcAlacak = blnGiderDekont & blnBankaDekont ? string.Empty : "Dekont Oluşturma Hatası";

                if (blnGiderDekont & blnBankaDekont)
                {
                    // Tags the bank movement with the item's UniqueId in YEDEK15;
                    // GetFicheNoByUniqueIdAsync and GetDescriptionByUniqueIdAsync search by this
                    // tag.
                    var insertQuery = "UPDATE TBLBNKHESTRA SET YEDEK15 ='" + EscapeSqlLiteral(accountSummaryItem.UniqueId) + "' WHERE ENTEGREFKEY='" + bankaDekontEntegRefKey + "'";
                    netRS.Calistir(insertQuery);
                    // FISNO becomes the series followed by the advice number; for example, series
                    // "A" and number 15 give "A15".
                    insertQuery = "UPDATE TBLDEKOTRA SET FISNO ='" + EscapeSqlLiteral(bankaDekont.Seri_No + bankaDekont.Dekont_No.ToString()) + "' WHERE SERI_NO='" + EscapeSqlLiteral(bankaDekont.Seri_No) + "' AND DEKONT_NO='" + bankaDekont.Dekont_No.ToString() + "'";
                    netRS.Calistir(insertQuery);
                }
                else
                {
                    // Throwing sends a false return from an add through the same catch, so the
                    // compensation below also runs in that case.
                    throw new InvalidOperationException(retValBankaBorcAlacak);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);

                // Compensation runs when an add throws or returns false. If exactly one line was
                // added, it is read back by its ENTEGREFKEY and deleted, so no one-sided entry
                // stays.
                if (blnBankaDekont && !blnGiderDekont)
                {
                    if (bankaDekont.kayitOku(TOkumaTipi.otAc, "ENTEGREFKEY='" + bankaDekontEntegRefKey + "'"))
                    {
                        bankaDekont.SDekont(TDekOpr.doSil);
                    }
                }

                if (!blnBankaDekont & blnGiderDekont)
                {
                    if (bankaDekont.kayitOku(TOkumaTipi.otAc, "ENTEGREFKEY='" + giderDekontEntegRefKey + "'"))
                    {
                        bankaDekont.SDekont(TDekOpr.doSil);
                    }
                }

                // The exception's message replaces any earlier value and becomes the method's
                // return.
                retValBankaBorcAlacak = ex.Message;
            }
            finally
            {
                // The advice object is released first, then the recordset and the company object,
                // and finally the library is freed and the kernel released.
                if (bankaDekont != null)
                    Marshal.ReleaseComObject(bankaDekont);

                if (netRS != null)
                    Marshal.ReleaseComObject(netRS);

                if (sirket != null)
                    Marshal.ReleaseComObject(sirket);

                kernel.FreeNetsisLibrary();
                Marshal.ReleaseComObject(kernel);
            }

            return retValBankaBorcAlacak;
        }

        /// <summary>
        /// Posts a bank transfer or in-house move from netHesCode to a customer or another bank
        /// account and tags it with the item's UniqueId. It returns retVal as passed on success and
        /// the exception message on failure.
        /// </summary>
        public static string HavaleEftVirmanFisiOlustur(NetsisAccountSummaryData accountSummaryItem, string netHesCode, string retVal)
        {
            Log.Write("Method çağrıldı.");

            Kernel kernel = new Kernel();
            Sirket sirket = null;
            BankaHavaleEftVirman bankaHavaleEftVirman = null;
            BankaLogTra bankaLogTra = null;
            NetRS netRS = null;
            try
            {
                string karsiHesKod = accountSummaryItem.ErpCustomerCode;
                // A customer transfer is the default, with the customer as counterpart.
                // HavaleEftVirman switches to an in-house move to ErpBankCode, and Havale with an
                // ErpBankCode switches to a bank transfer to that account.
                TBankaHavaleEftTip tBankaHavaleEftTip = TBankaHavaleEftTip.tbCariHvl;
                if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.HavaleEftVirman)
                {
                    tBankaHavaleEftTip = TBankaHavaleEftTip.tbVirman;
                    karsiHesKod = accountSummaryItem.ErpBankCode;
                }

                if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.Havale && !string.IsNullOrEmpty(accountSummaryItem.ErpBankCode))
                {
                    tBankaHavaleEftTip = TBankaHavaleEftTip.tbBankaHvl;
                    karsiHesKod = accountSummaryItem.ErpBankCode;
                }

                int isBorc = 0;
                // isBorc is 1 for side "B" and 0 otherwise; it is passed to the kernel when the
                // transfer object is created.
                if (accountSummaryItem.DebitOrCredit == "B")
                {
                    isBorc = 1;
                }

                string description = string.IsNullOrEmpty(accountSummaryItem.GeneralExplanation) ? accountSummaryItem.Description : accountSummaryItem.GeneralExplanation;

                string tokenHashCode = AppHelper.Instance().GetNetsisTrustedUpkey();
                kernel.HashCode = tokenHashCode;
                sirket = kernel.yeniSirketWithToken(
                    TVTTipi.vtMSSQL,
                    AppSettings.DbInfo.DatabaseName,
                    AppSettings.DbInfo.Username,
                    AppSettings.DbInfo.Password,
                    AppSettings.FirmInfo.Username,
                    "",
                    AppSettings.FirmInfo.SSOToken,
                    AppSettings.FirmInfo.Branch,
                    true);

                netRS = kernel.yeniNetRS(sirket);

                // The transfer object is created with its type, side and source account; EvrakYeni
                // gives the log row that is filled in below.
                bankaHavaleEftVirman = kernel.yeniBankaHavaleEftVirman(sirket, tBankaHavaleEftTip, isBorc, netHesCode);
                bankaLogTra = bankaHavaleEftVirman.EvrakYeni();
                bankaLogTra.EffektifTarih = accountSummaryItem.Date.Date;
                bankaLogTra.BnkOpTarih = accountSummaryItem.Date.Date;
                bankaLogTra.NetHesKodu = netHesCode;
                bankaLogTra.KarsiHesKod = karsiHesKod;
                bankaLogTra.Tutar = accountSummaryItem.Amount < 0 ? accountSummaryItem.Amount * -1 : accountSummaryItem.Amount;
                // Both description fields are cut to the same 50 characters.
                bankaLogTra.YevAciklama = description.Length > 50 ? description.Substring(0, 50) : description;
                bankaLogTra.Aciklama = description.Length > 50 ? description.Substring(0, 50) : description;
                bankaLogTra.ProjeKodu = accountSummaryItem.ProjectCode;
                bankaLogTra.MuhRefKod = accountSummaryItem.MuhRefCode;
                bankaLogTra.PlasiyerKodu = accountSummaryItem.PlasiyerCode;

                // Debit customer transfers get fixed counterpart branch, bank and account values.
                if (accountSummaryItem.DebitOrCredit == "B" && tBankaHavaleEftTip == TBankaHavaleEftTip.tbCariHvl)
                {
                    bankaLogTra.KarsiSubeKodu = "00001";
                    bankaLogTra.KarsiBankaKodu = "0001";
                    bankaLogTra.KarsiBankaHesNo = "000001";
                }

                // Foreign example: 100 USD at 30 gives DovizTutar 100 and Tutar 3000.
                if (accountSummaryItem.Currency != "TL" && accountSummaryItem.Currency != "TRY")
                {
                    bankaLogTra.DovizTipi = GetNetsisCurrencyNumber((int)Enum.Parse(typeof(Enums.CurrencyType), accountSummaryItem.Currency));
                    var rate = GetExchangeRateFromTCMB(accountSummaryItem.Currency, accountSummaryItem.Date);
                    bankaLogTra.DovizTutar = bankaLogTra.Tutar;
                    bankaLogTra.Tutar = bankaLogTra.Tutar * rate;
                }

                if (!string.IsNullOrEmpty(accountSummaryItem.ErpBankCode))
                {
                    var bnkHesSabitDetail = GetBnkHesSabitDetailFromBankCode(accountSummaryItem.ErpBankCode);
                    // A counterpart account in local currency (DovizTipi 0) leaves the counterpart
                    // currency fields unset.
                    if (bnkHesSabitDetail.DovizTipi != 0)
                    {
                        bankaLogTra.KarsiDovizTipi = bnkHesSabitDetail.DovizTipi;

                        if (bankaLogTra.DovizTipi == bnkHesSabitDetail.DovizTipi)
                        {
                            // For the same currency on both sides, the counterpart amount equals
                            // the foreign amount with no conversion.
                            bankaLogTra.KarsiDovizTutar = bankaLogTra.DovizTutar;
                        }
                        else
                        {
                            // The account's SIRA is mapped back to NETSISSIRA and then to a
                            // currency code through Constant.CurrencyTypes. First throws for a
                            // missing key, and the catch turns that into the returned message.
                            int currency = GetCurrencyNumberFromNetsisNumber(bnkHesSabitDetail.DovizTipi);
                            string stringCurrency = Constant.CurrencyTypes.First(c => c.Key == currency).Value;
                            var rate = GetExchangeRateFromTCMB(stringCurrency, accountSummaryItem.Date);
                            // The counterpart amount is the local total divided by the counterpart
                            // rate; for example, 3000 at a EUR rate of 33 gives about 90.91.
                            bankaLogTra.KarsiDovizTutar = (bankaLogTra.Tutar / rate);
                        }
                    }
                }

                // Saving fills the log row's integration key, which the next statement relies on.
                bankaHavaleEftVirman.EvrakKaydet();

                // YEDEK15 carries the item's UniqueId so the ByUniqueId lookups can find this
                // movement.
                var updateQuery = "UPDATE TBLBNKHESTRA SET YEDEK15 ='" + EscapeSqlLiteral(accountSummaryItem.UniqueId) + "' WHERE ENTEGREFKEY='" + bankaLogTra.Entegrefkey + "'";
                netRS.Calistir(updateQuery);
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);

                retVal = ex.Message;
            }
            finally
            {
                // Objects are released in reverse order of creation: log row, transfer object,
                // recordset and company, then the library and the kernel.
                if (bankaLogTra != null)
                    Marshal.ReleaseComObject(bankaLogTra);

                if (bankaHavaleEftVirman != null)
                    Marshal.ReleaseComObject(bankaHavaleEftVirman);

                if (netRS != null)
                    Marshal.ReleaseComObject(netRS);

                if (sirket != null)
                    Marshal.ReleaseComObject(sirket);

                kernel.FreeNetsisLibrary();
                Marshal.ReleaseComObject(kernel);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the ACIKLAMA of the credit card whose KRTKODU matches, or "" when none matches.
        /// There is no try here, so database errors reach the caller.
        /// </summary>
        public static string getCreditCardAck(string cardno)
        {
            string query = "select ACIKLAMA from TBLKRTMAS where KRTKODU =@cardno";
            var retVal = "";
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    comm.Parameters.AddWithValue("cardno", cardno ?? string.Empty);

                    var r = comm.ExecuteReader();
                    if (r.Read())
                    {
                        retVal = r["ACIKLAMA"].ToString();
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Posts one cheque or note transaction per number in ErpCheckBillNo and records each
        /// number in the voucher number map under the item's UniqueId. It returns the passed value
        /// on success and the exception message on failure.
        /// </summary>
        internal static string CekSenetFisiOlustur(NetsisAccountSummaryData accountSummaryItem, string netHesCode, string retValCekSenet)
        {
            Log.Write("Method çağrıldı");

            Kernel kernel = new Kernel();
            Sirket sirket = null;
            DekCekSen dekCekSen = null;
            NetRS netRS = null;

            try
            {
                string tokenHashCode = AppHelper.Instance().GetNetsisTrustedUpkey();
                kernel.HashCode = tokenHashCode;
                sirket = kernel.yeniSirketWithToken(
                    TVTTipi.vtMSSQL,
                    AppSettings.DbInfo.DatabaseName,
                    AppSettings.DbInfo.Username,
                    AppSettings.DbInfo.Password,
                    AppSettings.FirmInfo.Username,
                    "",
                    AppSettings.FirmInfo.SSOToken,
                    AppSettings.FirmInfo.Branch,
                    true);

                netRS = kernel.yeniNetRS(sirket);
                string generalExplanation = string.IsNullOrEmpty(accountSummaryItem.GeneralExplanation) ? accountSummaryItem.Description : accountSummaryItem.GeneralExplanation;

                // The numbers are separated by ';'; for example, "101;102" runs the loop twice.
                var checkBills = accountSummaryItem.ErpCheckBillNo.Split(';');

                foreach (var checkBill in checkBills)
                {
                    int voucherTypeDetail = 1;

                    // For a VoucherType that is neither a cheque nor a note, dekCekSen stays null
                    // and the first field assignment below throws into the catch.
                    TCekSenType cekSenType = TCekSenType.csMCEK;
                    if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.CekFisi)
                    {
                        // For cheques "A" gives csMCEK and anything else csBCEK; for notes "A"
                        // gives csMSEN and anything else csBSEN, as the checks below expect.
                        cekSenType = accountSummaryItem.DebitOrCredit == "A" ? TCekSenType.csMCEK : TCekSenType.csBCEK;
                        dekCekSen = kernel.yeniCSDekont(sirket, TDekCSTip.csCek);
                        // Detail 1 or 2 for cheques and 3 or 4 for notes, the same numbers
                        // GetFicheNoByUniqueIdAsync uses to look the mapping up.
                        voucherTypeDetail = cekSenType == TCekSenType.csMCEK ? 1 : 2;
                    }

                    if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.SenetFisi)
                    {
                        cekSenType = accountSummaryItem.DebitOrCredit == "A" ? TCekSenType.csMSEN : TCekSenType.csBSEN;
                        dekCekSen = kernel.yeniCSDekont(sirket, TDekCSTip.csSenet);
                        voucherTypeDetail = cekSenType == TCekSenType.csMSEN ? 3 : 4;
                    }

                    dekCekSen.Proje_Kodu = accountSummaryItem.ProjectCode;
                    dekCekSen.Plasiyer_Kodu = accountSummaryItem.PlasiyerCode;
                    dekCekSen.ReferansKodu = accountSummaryItem.MuhRefCode;
                    // The absolute amount is used; the transaction kind carries the direction.
                    dekCekSen.Tutar = accountSummaryItem.Amount < 0 ? accountSummaryItem.Amount * -1 : accountSummaryItem.Amount;

                    if (accountSummaryItem.Currency != "TL" && accountSummaryItem.Currency != "TRY")
                    {
                        // For foreign items, the currency and rate are set on the object; Tutar is
                        // not multiplied here, unlike the advice and transfer methods.
                        dekCekSen.DovizTipi = (short)GetNetsisCurrencyNumber((int)Enum.Parse(typeof(Enums.CurrencyType), accountSummaryItem.Currency));
                        dekCekSen.DovizKuru = GetExchangeRateFromTCMB(accountSummaryItem.Currency, accountSummaryItem.Date);
                    }

                    dekCekSen.SC_NO = checkBill;
                    dekCekSen.Seri = accountSummaryItem.DekontSeriNo;
                    dekCekSen.Dekont_Tarihi = accountSummaryItem.Date.Date;
                    dekCekSen.Islem_Tarihi = accountSummaryItem.Date.Date;
                    dekCekSen.Aciklama = generalExplanation.Length > 50 ? generalExplanation.Substring(0, 50) : generalExplanation;
                    // The number is written to both SC_NO and Fisno. Fisno is what
                    // GetCheckBillDekontFromTable joins to the map's ErpUniqueId.
                    dekCekSen.Fisno = checkBill;

                    if (cekSenType == TCekSenType.csMCEK || cekSenType == TCekSenType.csMSEN)
                    {
                        // The M kinds read the cheque or note row to take its SC_VERILENK as bank
                        // code. A missing row gives an empty model and therefore an empty code.
                        var checkBillModel = GetCheckBillFromTable(cekSenType, checkBill);
                        dekCekSen.Banka_Kodu = checkBillModel.ScVerilenK;
                        dekCekSen.VirmanHesapKodu = netHesCode;
                        dekCekSen.CSDOdeme(cekSenType);
                    }

                    if (cekSenType == TCekSenType.csBCEK || cekSenType == TCekSenType.csBSEN)
                    {
                        // The B kinds post against netHesCode directly as the bank.
                        dekCekSen.C_M = "B";
                        dekCekSen.Banka_Kodu = netHesCode;
                        dekCekSen.BCSDOdeme(cekSenType);
                    }

                    var voucherNumberMap = VoucherNumberMap.Instance(AppSettings.DbInfo.Connection, Log);
                    // One map row per number links UniqueId, number, voucher type and detail; this
                    // is what lets later lookups find every number of a split item.
                    voucherNumberMap.InsertTable(new VoucherNumberMapModel
                    {
                        BankMWUniqueId = accountSummaryItem.UniqueId,
                        ErpUniqueId = checkBill,
                        VoucherType = accountSummaryItem.VoucherType,
                        VoucherTypeDetail = voucherTypeDetail
                    });

                    // Each number's object is released before the next number makes its own.
                    Marshal.ReleaseComObject(dekCekSen);
                    dekCekSen = null;
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
                // A failure partway leaves the numbers already processed posted and mapped;
                // processing stops at the failing number.
                retValCekSenet = ex.Message;
            }
            finally
            {
                if (dekCekSen != null)
                    Marshal.ReleaseComObject(dekCekSen);

                if (netRS != null)
                    Marshal.ReleaseComObject(netRS);

                if (sirket != null)
                    Marshal.ReleaseComObject(sirket);

                kernel.FreeNetsisLibrary();
                Marshal.ReleaseComObject(kernel);
            }

            return retValCekSenet;
        }

        /// <summary>
        /// Reads the first cheque or note row of the given kind by number, from the table named as
        /// in GetCheckBills. It returns an empty model when no row matches.
        /// </summary>
        public static CheckBillModel GetCheckBillFromTable(TCekSenType tCekSenType, string erpCheckBillNo = null, string cekSeri = null)
        {
            var query = $"SELECT TOP 1 * FROM TBL{tCekSenType.ToString().Substring(2)} WHERE ";
            // Callers here pass only erpCheckBillNo.
            if (!string.IsNullOrEmpty(erpCheckBillNo))
            {
                query += "SC_NO = @erpCheckBillNo";
            }

            if (!string.IsNullOrEmpty(cekSeri))
            {
                query += "CEKSERI = @cekSeri";
            }

            var checkBillModel = new CheckBillModel();
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    // Both parameters are always declared, so either filter text can reference its
                    // own.
                    comm.Parameters.AddWithValue("erpCheckBillNo", erpCheckBillNo ?? string.Empty);
                    comm.Parameters.AddWithValue("cekSeri", cekSeri ?? string.Empty);

                    var r = comm.ExecuteReader();
                    // Only the first row is read; the model's defaults remain when there is none.
                    if (r.Read())
                    {
                        checkBillModel.CheckBillNo = r["SC_NO"].ToString();
                        checkBillModel.DueDate = Convert.ToDateTime(r["VADETRH"]);
                        checkBillModel.Amount = Convert.ToDouble(r["TUTAR"]);
                        checkBillModel.SeriNo = r["CEKSERI"].ToString();
                        checkBillModel.PlasiyerCode = r["PLASIYER_KODU"].ToString();
                        checkBillModel.ProjectCode = r["PROJE_KODU"].ToString();
                        checkBillModel.ScVerilenK = r["SC_VERILENK"].ToString();
                    }
                }
            }

            return checkBillModel;
        }

        /// <summary>
        /// Lists the cheque or note transaction lines recorded under a unique id and detail by
        /// joining TBLCEKSENDEK to the voucher number map on FISNO = ErpUniqueId.
        /// </summary>
        public static List<CheckBillModel> GetCheckBillDekontFromTable(string fisNo, int voucherTypeDetail)
        {
            // The detail is appended as an integer and also compared with CEKSENTIP, so detail
            // values 1 to 4 double as transaction kinds here. There is no try, so errors reach the
            // caller.
            var query = "SELECT  * FROM TBLCEKSENDEK AS ceksen INNER JOIN ELOGOBANKING_VOUCHERNUMBERMAP AS numMap ON ceksen.FISNO = numMap.ErpUniqueId WHERE BankMWUniqueId=@fisNo AND VoucherTypeDetail= " + voucherTypeDetail.ToString() + " AND ceksen.CEKSENTIP = " + voucherTypeDetail.ToString();

            var checkBillModelList = new List<CheckBillModel>();

            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    comm.Parameters.AddWithValue("fisNo", fisNo ?? string.Empty);

                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        checkBillModelList.Add(new CheckBillModel
                        {
                            CheckBillNo = r["SC_NO"].ToString(),
                            ScVerilenK = r["SC_VERILENK"].ToString(),
                            BankaKodu = r["BANKAKODU"].ToString(),
                            PlasiyerCode = r["DEKPLASKODU"].ToString(),
                            ProjectCode = r["DEKPROJEKODU"].ToString(),
                            MuhRefCode = r["DEKREFKODU"].ToString(),
                            VirmanHesapKodu = r["VIRMANHES_KOD"].ToString(),
                            BorcCariKodu = r["BORCCARI_KODU"].ToString(),
                            Description = r["DEKONTACIK"].ToString()
                        });
                    }
                }
            }

            return checkBillModelList;
        }

        /// <summary>
        /// Opens the ERP lookup dialog over CARIANA with code, name and address columns and returns
        /// the result_Data of the JSON the dialog returns.
        /// </summary>
        public static string GetErpCustomerCodeFromLookUp()
        {
            var netLookUp = new NetsisNetLookUp();
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Cari Kodu",
                FieldName = "CARI_KOD",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Cari Ismi",
                FieldName = "CARI_ISIM",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Cari Adres",
                FieldName = "CARI_ADRES",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpCation = "Cari Rehber";
            netLookUp.ReturnIndex = 1;
            netLookUp.ViewName = "CARIANA";

            // OpenLookUp returns JSON text. It is parsed dynamically, so result_Data is read by
            // name and converted to string on return.
            var jsonResult = AppHelper.Instance().OpenLookUp(netLookUp);
            dynamic objectResults = JObject.Parse(jsonResult);

            return objectResults.result_Data;
        }

        /// <summary>
        /// Opens the bank account lookup, filtered by voucher type against the TCMB bank code of
        /// netHesCode's bank.
        /// </summary>
        public static string GetErpBankCodeFromLookUp(string netHesCode, int voucherType)
        {
            // Reads the bank's TCMBBANKAKODU for netHesCode first. An unknown code leaves it
            // empty, and the filters below then compare with ''.
            var query = "SELECT TCMBBANKAKODU FROM TBLBNKSABIT BNK INNER JOIN TBLBNKHESSABIT HES ON BNK.NETBANKAKODU = HES.NETBANKAKODU WHERE HES.NETHESKODU = @netHesCode";

            string tcmbBankCode = string.Empty;
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    comm.Parameters.AddWithValue("netHesCode", netHesCode ?? string.Empty);

                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        tcmbBankCode = r["TCMBBANKAKODU"].ToString();
                    }
                }
            }

            var netLookUp = new NetsisNetLookUp();
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Banka Hesap Kodu",
                FieldName = "NETHESKODU",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Aciklama",
                FieldName = "ACIKLAMA",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Banka Kodu",
                FieldName = "NETBANKAKODU",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Banka İsmi",
                FieldName = "NETBANKAISMI",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Iban No",
                FieldName = "IBANNO",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpCation = "Banka Hesaplari Rehber";
            netLookUp.ReturnIndex = 1;
            netLookUp.ViewName = "BNKHESSABITOTRALL";

            // Havale lists accounts of types 0, 14 and 7 at other banks that are not locked.
            if (voucherType == (int)TransactionVoucherType.Havale)
            {
                netLookUp.WhereClause = $"(((HESAPTIPI=0 OR HESAPTIPI=14 OR HESAPTIPI=7) AND TCMBBANKAKODU<>'{EscapeSqlLiteral(tcmbBankCode)}') AND (BNKHESSABITOTRALL.KILIT <> 'E'))";
            }

            // HavaleEftVirman lists accounts of the same types at the same bank, excluding
            // netHesCode itself. Other voucher types get no filter.
            if (voucherType == (int)TransactionVoucherType.HavaleEftVirman)
            {
                netLookUp.WhereClause = $"(((HESAPTIPI=0 OR HESAPTIPI=14 OR HESAPTIPI=7) AND NETHESKODU<>'{EscapeSqlLiteral(netHesCode)}' AND TCMBBANKAKODU='{EscapeSqlLiteral(tcmbBankCode)}') AND (BNKHESSABITOTRALL.KILIT <> 'E'))";
            }

            var jsonResult = AppHelper.Instance().OpenLookUp(netLookUp);
            dynamic objectResults = JObject.Parse(jsonResult);

            return objectResults.result_Data;
        }

        /// <summary>
        /// Opens the project code lookup restricted to rows with TUR 'M' and returns result_Data.
        /// </summary>
        public static string GetProjectCodeFromLookUp()
        {
            var netLookUp = new NetsisNetLookUp();
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Proje Kodu",
                FieldName = "PROJE_KODU",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Aciklama",
                FieldName = "PROJE_ACIKLAMA",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpCation = "Proje Kodlari";
            netLookUp.ReturnIndex = 1;
            netLookUp.ViewName = "PROJE";
            netLookUp.WhereClause = "TUR='M'";

            var jsonResult = AppHelper.Instance().OpenLookUp(netLookUp);
            dynamic objectResults = JObject.Parse(jsonResult);

            return objectResults.result_Data;
        }

        /// <summary>
        /// Opens the accounting reference code lookup for the shared branch (-1) and the firm's
        /// branch and returns result_Data.
        /// </summary>
        public static string GetMuhRefCodeFromLookUp()
        {
            var netLookUp = new NetsisNetLookUp();
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Muhasebe Ref. Kodu",
                FieldName = "GRUP_KOD",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Isim",
                FieldName = "GRUP_ISIM ",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpCation = "Muhasebe Referans Kodlari";
            netLookUp.ReturnIndex = 1;
            netLookUp.ViewName = "MUHAREF";
            netLookUp.WhereClause = "SUBE_KODU=-1 OR SUBE_KODU=" + AppSettings.FirmInfo.Branch.ToString();

            var jsonResult = AppHelper.Instance().OpenLookUp(netLookUp);
            dynamic objectResults = JObject.Parse(jsonResult);

            return objectResults.result_Data;
        }

        /// <summary>
        /// Opens the sales representative lookup over CARIPLASIYER with no filter and returns
        /// result_Data.
        /// </summary>
        public static string GetPlasiyerCodeFromLookUp()
        {
            var netLookUp = new NetsisNetLookUp();
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Plasiyer Kodu",
                FieldName = "PLASIYER_KODU",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Aciklama",
                FieldName = "PLASIYER_ACIKLAMA",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpCation = "Plasiyer Kodlari";
            netLookUp.ReturnIndex = 1;
            netLookUp.ViewName = "CARIPLASIYER";

            var jsonResult = AppHelper.Instance().OpenLookUp(netLookUp);
            dynamic objectResults = JObject.Parse(jsonResult);

            return objectResults.result_Data;
        }

        /// <summary>
        /// Reads YEDEK11 from TBLPARAM for the shared or current branch and returns true only when
        /// it is exactly "E". Errors reach the caller.
        /// </summary>
        internal static bool IsOpenProjectApp()
        {
            Log.Write("Method çağrıldı.");

            var query = "SELECT TOP 1 YEDEK11 FROM TBLPARAM WHERE SUBE_KODU=-1 OR SUBE_KODU=" + AppSettings.FirmInfo.Branch.ToString();

            string retVal = string.Empty;
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        retVal = r["YEDEK11"].ToString();
                    }
                }
            }

            return !string.IsNullOrEmpty(retVal) && retVal == "E";
        }

        /// <summary>
        /// Reads REF from TBLMUHAPRM through the branch's ISLETME_KODU and returns true only for
        /// "E".
        /// </summary>
        internal static bool IsOpenMuhRefApp()
        {
            Log.Write("Method çağrıldı.");

            var query = "SELECT TOP 1 MUH.REF FROM TBLMUHAPRM AS MUH INNER JOIN TBLSUBELER AS SUBE ON MUH.ISLETME_KODU = SUBE.ISLETME_KODU WHERE SUBE.SUBE_KODU=-1 OR SUBE.SUBE_KODU=" + AppSettings.FirmInfo.Branch.ToString();

            string retVal = string.Empty;
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        retVal = r["REF"].ToString();
                    }
                }
            }

            return !string.IsNullOrEmpty(retVal) && retVal == "E";
        }

        /// <summary>
        /// Reads PLASIYER_VAR from TBLPARAM for the shared or current branch and returns true only
        /// for "E".
        /// </summary>
        internal static bool IsOpenPlasiyerApp()
        {
            Log.Write("Method çağrıldı.");

            var query = "SELECT TOP 1 PLASIYER_VAR FROM TBLPARAM WHERE SUBE_KODU=-1 OR SUBE_KODU=" + AppSettings.FirmInfo.Branch.ToString();

            string retVal = string.Empty;
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        retVal = r["PLASIYER_VAR"].ToString();
                    }
                }
            }

            return !string.IsNullOrEmpty(retVal) && retVal == "E";
        }

        /// <summary>
        /// Maps a currency number stored as NETSISSIRA in NETSIS..KUR to that row's SIRA, the form
        /// bank accounts store in DOVIZTIPI. It returns 0 when no row matches, and errors reach the
        /// caller.
        /// </summary>
        internal static int GetNetsisCurrencyNumber(int currency)
        {
            Log.Write("Method çağrıldı.");

            var query = "SELECT TOP 1 SIRA FROM NETSIS..KUR WHERE NETSISSIRA=" + currency.ToString();

            int retVal = 0;
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        retVal = Convert.ToInt32(r["SIRA"].ToString());
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reverse of GetNetsisCurrencyNumber: SIRA to NETSISSIRA, and 0 when no row matches.
        /// </summary>
        internal static int GetCurrencyNumberFromNetsisNumber(int currency)
        {
            Log.Write("Method çağrıldı.");

            var query = "SELECT TOP 1 NETSISSIRA FROM NETSIS..KUR WHERE SIRA=" + currency.ToString();

            int retVal = 0;
            using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(query, conn))
                {
                    var r = comm.ExecuteReader();
                    while (r.Read())
                    {
                        retVal = Convert.ToInt32(r["NETSISSIRA"].ToString());
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads an ERP bank account's IBAN, account number and currency. It returns an empty
        /// detail with DovizTipi 0 when no row matches or the read fails.
        /// </summary>
        private static BnkHesSabitDetail GetBnkHesSabitDetailFromBankCode(string erpBankCode)
        {
            Log.Write("Method çağrıldı.");

            var bnkHesSabitDetail = new BnkHesSabitDetail();
            try
            {
                var query = "SELECT * FROM TBLBNKHESSABIT WHERE NETHESKODU= @erpBankCode";

                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        conn.Open();

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        comm.Parameters.AddWithValue("erpBankCode", erpBankCode ?? string.Empty);

                        var r = comm.ExecuteReader();
                        while (r.Read())
                        {
                            bnkHesSabitDetail.IbanNo = r["IBANNO"].ToString();
                            bnkHesSabitDetail.BankaHesNo = r["BANKAHESNO"].ToString();
                            // A null DOVIZTIPI throws here; the catch then returns whatever fields
                            // were already set.
                            bnkHesSabitDetail.DovizTipi = Convert.ToInt32(r["DOVIZTIPI"].ToString());
                            bnkHesSabitDetail.NetHesKodu = erpBankCode;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return bnkHesSabitDetail;
        }

        /// <summary>
        /// Opens the chart of accounts lookup for the shared and current branch and returns
        /// result_Data.
        /// </summary>
        public static string GetErpAccountingCodeFromLookUp()
        {
            var netLookUp = new NetsisNetLookUp();
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Hesap Kodu",
                FieldName = "HESAP_KODU",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Hesap Adı",
                FieldName = "HS_ADI",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpFields.Add(new NetsisLookUpFields
            {
                FieldCaption = "Tipi",
                FieldName = "AGM",
                FieldType = (int)Enums.NetsisLookUpDataType.ProgramData
            });
            netLookUp.LookUpCation = "Muhasebe Kodlari";
            netLookUp.ReturnIndex = 1;
            netLookUp.ViewName = "MUPLAN";
            netLookUp.WhereClause = "SUBE_KODU=-1 OR SUBE_KODU=" + AppSettings.FirmInfo.Branch.ToString();

            var jsonResult = AppHelper.Instance().OpenLookUp(netLookUp);
            dynamic objectResults = JObject.Parse(jsonResult);

            return objectResults.result_Data;
        }

        /// <summary>
        /// Posts the cached AccessToken to the settings endpoint and returns the parsed settings,
        /// or null on failure. GetTokenAsync must have succeeded first for the token to be
        /// non-empty.
        /// </summary>
        public static async Task<FirmSettingsResponse> GetFirmSettingsFromLogoCcAsync()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Log.Write("Method çağrıldı.");

            string postUrl = AppSettings.LoginSettings.Connection + "dashboard/GetSettings";
            FirmSettingsResponse resultModel = null;

            var httpRequestMessage = new HttpRequestMessage
            {
                Content = new StringContent("{token: '" + AccessToken + "'}", Encoding.UTF8, "application/json"),
                RequestUri = new Uri(postUrl),
                Method = HttpMethod.Post
            };

            try
            {
                var response = await client.SendAsync(httpRequestMessage);
                string result = await response.Content.ReadAsStringAsync();

                resultModel = JsonConvert.DeserializeObject<FirmSettingsResponse>(result);

                Log.Write("Response: " + result, LogStatus.Info);
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return resultModel;
        }

        /// <summary>
        /// Posts the cached AccessToken to the license end-date endpoint and returns the parsed
        /// PackageModel, or null on failure.
        /// </summary>
        public static async Task<PackageModel> GetLicenseEndDateFromLogoCcAsync()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Log.Write("Method çağrıldı.");

            string postUrl = AppSettings.LoginSettings.Connection + "dashboard/GetLicenseEndDate";
            PackageModel resultModel = null;

            var httpRequestMessage = new HttpRequestMessage
            {
                Content = new StringContent("{token: '" + AccessToken + "'}", Encoding.UTF8, "application/json"),
                RequestUri = new Uri(postUrl),
                Method = HttpMethod.Post
            };

            try
            {
                var response = await client.SendAsync(httpRequestMessage);
                string result = await response.Content.ReadAsStringAsync();

                resultModel = JsonConvert.DeserializeObject<PackageModel>(result);

                Log.Write($"Response: {resultModel}", LogStatus.Info);
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return resultModel;
        }

        /// <summary>
        /// Runs the action on the control's UI thread. From another thread it uses Invoke, which
        /// waits until the action has finished; on the UI thread it runs the action directly.
        /// </summary>
        public static void RunThreadSafely(Action action, Control control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new Action(() =>
                {
                    action();
                }));
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Returns the description of a posted item by its unique id, resolving the voucher type
        /// the same way GetFicheNoByUniqueIdAsync does. It returns "" when nothing matches or the
        /// query fails.
        /// </summary>
        public static async Task<string> GetDescriptionByUniqueIdAsync(string uniqueId, TransactionVoucherType transactionVoucherType, string debitOrCredit)
        {
            // if its a check or bill could contains senet or check
            int voucherType = (await VoucherTypeTable.GetVoucherTypeAsync(uniqueId).ConfigureAwait(false)) ?? (int)transactionVoucherType;
            string description = string.Empty;
            if (voucherType == (int)TransactionVoucherType.CekFisi || voucherType == (int)TransactionVoucherType.SenetFisi)
            {
                int voucherTypeDetail = 1;
                // The mapping follows GetFicheNoByUniqueIdAsync.
                if (voucherType == (int)TransactionVoucherType.CekFisi)
                    voucherTypeDetail = debitOrCredit == "Credit" || debitOrCredit == "Alacak" || debitOrCredit == "A" ? 1 : 2;

                if (voucherType == (int)TransactionVoucherType.SenetFisi)
                    voucherTypeDetail = debitOrCredit == "Credit" || debitOrCredit == "Alacak" || debitOrCredit == "A" ? 3 : 4;

                // GetCheckBillDekontFromTable has no try, so its errors reach this method's caller
                // instead of the catch below.
                var checkBillModels = GetCheckBillDekontFromTable(uniqueId, voucherTypeDetail);

                if (checkBillModels.Any())
                {
                    // Split items share one description here, so the first mapped line's text is
                    // used.
                    return checkBillModels.FirstOrDefault().Description;
                }
            }

            // Transfers take ACIKLAMA from the log row linked to the movement tagged in YEDEK15.
            var query = "SELECT logtra.ACIKLAMA FROM TBLBNKLOGTRA logtra INNER JOIN TBLBNKHESTRA hestra ON logtra.ENTEGREFKEY = hestra.ENTEGREFKEY WHERE hestra.YEDEK15=@uniqueId";

            if (voucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu || voucherType == (int)TransactionVoucherType.KrediKartiDekontu)
            {
                // Advices take ACIKLAMA1 from the advice line linked to the tagged movement,
                // aliased so the reader below reads the same column name in both cases.
                query = "SELECT ACIKLAMA1 AS ACIKLAMA FROM TBLDEKOTRA dekotra INNER JOIN TBLBNKHESTRA hestra ON dekotra.ENTEGREFKEY = hestra.ENTEGREFKEY WHERE hestra.YEDEK15=@uniqueId";
            }

            try
            {
                using (SqlConnection conn = new SqlConnection(AppSettings.DbInfo.Connection))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        await conn.OpenAsync().ConfigureAwait(false);

                    using (SqlCommand comm = new SqlCommand(query, conn))
                    {
                        comm.Parameters.AddWithValue("uniqueId", uniqueId);

                        using (SqlDataReader r = await comm.ExecuteReaderAsync().ConfigureAwait(false))
                        {
                            while (await r.ReadAsync().ConfigureAwait(false))
                            {
                                description = r["ACIKLAMA"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Exception: " + ex.Message, LogStatus.Error);
            }

            return description;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example, a'b
        /// becomes a''b. Null stays null, and string.Format writes it as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Returns the JSON text with one property's value replaced by "***", for logging.
        /// </summary>
        private static string MaskSecret(JToken json, string propertyName)
        {
            var jsonObject = json as JObject;
            // A null token gives null, and a non-object token or a missing property gives the text
            // unchanged.
            if (jsonObject?[propertyName] == null)
                return json?.ToString();

            // The replacement is made on a deep copy, so the caller's token keeps its real value.
            var maskedJson = (JObject)jsonObject.DeepClone();
            maskedJson[propertyName] = "***";
            return maskedJson.ToString();
        }
    }
}
