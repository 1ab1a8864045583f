/*
 * Talks to the router's web API over HTTP and turns its XML replies into data objects. Init resets
 * the session state and logs in through GetSessionId. After that, the fetch methods GET pages with
 * fetchPage and read fields with GetValue, GetIntValue and GetLongValue, while SetNetBandLTE posts
 * through XmlHttpRequest. Both request paths share sid, CsrfToken and Cookies: each attaches them
 * to its requests, fetchPage stores response cookies, and XmlHttpRequest can replace sid and the
 * token from response headers. fetchPage turns every failure into text rather than throwing, so
 * callers treat any reply without "response" as a failure.
 */
using System;
using System.Net;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using HuaweiNet.Logging;

namespace HuaweiNet
{
    /// <summary>
    /// One instance holds one session. Init must run before any request, because it creates the
    /// Cookies collection and sets the empty sid and token that both request paths read.
    /// </summary>
    internal class FritzControl
    {
        /// <summary>
        /// Flags set by the login and the fetch methods; callers poll them through IsValidSessionId
        /// and IsDataValidRequest.
        /// </summary>
        private bool validSessionId { get; set; }
        /// <summary>
        /// Set true only by the monitoring, drive and provider fetches, and cleared by any failed
        /// fetch, so it reflects whichever of those calls ran last.
        /// </summary>
        private bool validData { get; set; }
        /// <summary>
        /// Set to 0 by Init and returned by GetBlockTime; no method in this class assigns it
        /// anything else.
        /// </summary>
        private int blockTime { get; set; }
        /// <summary>
        /// Holds the last fetchProviderInfo result, including the default object stored when that
        /// fetch fails.
        /// </summary>
        private DataProviderInfo ProviderInfo { get; set; }
        /// <summary>
        /// Reloaded from settings on every successful signal fetch, so the default set in Init only
        /// matters until then.
        /// </summary>
        private CellIdFormatting CellIdFormatting { get; set; }

        private const string XmlHeader = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
        /// <summary>
        /// Every URL is built as protocol + Settings.Default.Host + path, so Host must hold the
        /// host without a scheme.
        /// </summary>
        private const string protocol = "http://";

        /// <summary>
        /// The raw Cookie header value, sent as-is once it is non-empty. Login fills it from the
        /// SessionID cookie, and XmlHttpRequest fills it from a Set-Cookie response header.
        /// </summary>
        private string sid;
        /// <summary>
        /// Sent as the __RequestVerificationToken header once it is non-empty. It comes from the
        /// token endpoint, the home page's csrf_token meta tag, or a response header of a POST.
        /// </summary>
        private string CsrfToken;
        /// <summary>
        /// Replaced by the cookies of each successful GET. Login and XmlHttpRequest read its
        /// SessionID entry while no session is valid yet.
        /// </summary>
        private CookieCollection Cookies;

        /// <summary>
        /// Class constructor
        /// </summary>
        public FritzControl()
        {
        }

        /// <summary>
        /// Clears every piece of session state and then logs in again, so calling it again starts a
        /// fresh session. It returns the login result from GetSessionId unchanged.
        /// </summary>
        public ControlResponse Init()
        {
            this.sid = string.Empty;
            this.CsrfToken = string.Empty;
            this.validSessionId = false;
            this.validData = false;
            this.blockTime = 0;
            // A fresh collection keeps a SessionID from an earlier session from being sent by
            // XmlHttpRequest before the new login.
            this.Cookies = new CookieCollection();
            CellIdFormatting = CellIdFormatting.Hexadecimal;

            return this.GetSessionId();
        }

        /// <summary>
        /// Check the Session ID
        /// </summary>
        public bool IsValidSessionId()
        {
            return validSessionId;
        }

        /// <summary>
        /// Check the Data
        /// </summary>
        public bool IsDataValidRequest()
        {
            return validData;
        }

        /// <summary>
        /// Blockingtime
        /// </summary>
        public int GetBlockTime()
        {
            return blockTime;
        }

        /// <summary>
        /// Set band lock
        /// </summary>
        public bool SetNetBandLTE(string band)
        {
            // The band text goes unescaped into the LTEBand element as a hex mask, for example
            // "80000". The same request also sends fixed NetworkMode and NetworkBand values.
            // XmlHttpRequest throws on network errors, so this method can throw instead of
            // returning false.
            StringBuilder getUrl = new StringBuilder();
            getUrl.Append(protocol);
            getUrl.Append(Settings.Default.Host);
            getUrl.Append("/api/net/net-mode");

            string searchResult = this.XmlHttpRequest(getUrl.ToString(), XmlHeader + "<request><NetworkMode>03</NetworkMode><NetworkBand>3FFFFFFF</NetworkBand><LTEBand>" + band + "</LTEBand></request>");

            // Success is judged only by the word "response" in the reply. A non-200 status gives
            // an empty reply, so it is logged as a failure.
            if (searchResult.Contains("response"))
            {
                LogWriter.Instance.WriteToLog("band set successful => " + band);
                return true;
            }
            else
            {
                LogWriter.Instance.WriteToLog("band set failed => " + searchResult);
                return false;
            }
        }

        /// <summary>
        /// Fetch the network mode information
        /// </summary>
        public DataNetModeInfo fetchNetModeInfo()
        {
            // On failure the new DataNetModeInfo is returned without being filled in, so callers
            // get its default values.
            DataNetModeInfo data = new DataNetModeInfo();

            StringBuilder getUrl = new StringBuilder();
            getUrl.Append(protocol);
            getUrl.Append(Settings.Default.Host);
            getUrl.Append("/api/net/net-mode");

            string searchResult = this.fetchPage(getUrl.ToString());

            if (searchResult.Contains("response"))
            {
                XDocument doc = XDocument.Parse(searchResult);

                data.NetworkMode = this.GetValue(doc, "NetworkMode");
                data.NetworkBand = this.GetValue(doc, "NetworkBand");

                // The router reports the band as a hex bitmask; each case maps one known mask to
                // its band number, e.g. "80000" is bit 19, band 20. Of the masks with several bits
                // set, "44" (bands 3 and 7) gives 44; the others fall to 0.
                switch (this.GetValue(doc, "LTEBand"))
                {
                    case "1":
                        data.Band = 1;
                        break;
                    case "4":
                        data.Band = 3;
                        break;
                    case "10":
                        data.Band = 5;
                        break;
                    case "40":
                        data.Band = 7;
                        break;
                    case "80":
                        data.Band = 8;
                        break;
                    case "80000":
                        data.Band = 20;
                        break;
                    case "44":
                        data.Band = 44;
                        break;
                    default:
                        data.Band = 0;
                        break;
                }
                // GetItemByBand returns a blank NetBand when the number is not in the table, so
                // band 0 logs an empty name.
                LogWriter.Instance.WriteToLog("net-mode LTE Band => " + data.Band + " => " + BandContainer.GetItemByBand(data.Band).Text);

                // GetIndexByBand falls back to 0, so an unknown mask selects the first table
                // entry. For example, Band 44 only gets its own index if BandContainer holds a
                // NetBand whose Band is 44.
                GlobalVar.BandIndex = BandContainer.GetIndexByBand(data.Band);
            }
            else
            {
                // Only clears validData; a success here never sets it, so the flag reflects the
                // other fetches.
                validData = false;
            }

            return data;
        }

        /// <summary>
        /// Fetch the monitoring information
        /// </summary>
        public DataMonitoringInfo fetchMonitoringInfo()
        {
            DataMonitoringInfo data = new DataMonitoringInfo();

            StringBuilder getUrl = new StringBuilder();
            getUrl.Append(protocol);
            getUrl.Append(Settings.Default.Host);
            getUrl.Append("/api/monitoring/status");

            string searchResult = this.fetchPage(getUrl.ToString());

            if (searchResult.Contains("response"))
            {
                XDocument doc = XDocument.Parse(searchResult);

                // GetValue reads each element directly, so a reply missing one of these elements
                // throws out of this method. Non-numeric text becomes 0.
                data.ConnectionStatus = this.GetIntValue(doc, "ConnectionStatus");
                data.RoamingStatus = this.GetIntValue(doc, "RoamingStatus");
                data.ServiceStatus = this.GetIntValue(doc, "ServiceStatus");
                data.SignalIcon = this.GetIntValue(doc, "SignalIcon");

                // Marks the data valid only after every field above has parsed.
                validData = true;
            }
            else
            {
                validData = false;
                LogWriter.Instance.WriteToLog("Fetch Monitoring Error!");
            }

            return data;
        }

        /// <summary>
        /// Fetch the drive information
        /// </summary>
        public DataDriveInfo fetchDriveInfo()
        {
            DataDriveInfo data = new DataDriveInfo();

            StringBuilder getUrl = new StringBuilder();
            getUrl.Append(protocol);
            getUrl.Append(Settings.Default.Host);
            getUrl.Append("/api/device/information");

            string searchResult = this.fetchPage(getUrl.ToString());

            if (searchResult.Contains("response"))
            {
                XDocument doc = XDocument.Parse(searchResult);

                // Values pass through GetValue, so any "dB" or "dBm" inside this text would also
                // be removed.
                data.DeviceName = this.GetValue(doc, "DeviceName");
                data.SoftwareVersion = this.GetValue(doc, "SoftwareVersion");
                data.HardwareVersion = this.GetValue(doc, "HardwareVersion");
                data.Imei = this.GetValue(doc, "Imei");
                data.Imsi = this.GetValue(doc, "Imsi");
                data.SerialNumber = this.GetValue(doc, "SerialNumber");

                validData = true;
            }
            else
            {
                validData = false;
                LogWriter.Instance.WriteToLog("Fetch Drive Error!");
            }

            return data;
        }

        /// <summary>
        /// Fetch the provider information
        /// </summary>
        public DataProviderInfo fetchProviderInfo()
        {
            DataProviderInfo data = new DataProviderInfo();

            StringBuilder getUrl = new StringBuilder();
            getUrl.Append(protocol);
            getUrl.Append(Settings.Default.Host);
            getUrl.Append("/api/net/current-plmn");

            string searchResult = this.fetchPage(getUrl.ToString());

            if (searchResult.Contains("response"))
            {
                XDocument doc = XDocument.Parse(searchResult);

                data.FullName = this.GetValue(doc, "FullName");
                data.ShortName = this.GetValue(doc, "ShortName");
                // State, Rat and Numeric go through int.TryParse, so a value that is not a plain
                // integer becomes 0.
                data.State = this.GetIntValue(doc, "State");
                data.Rat = this.GetIntValue(doc, "Rat");
                data.Numeric = this.GetIntValue(doc, "Numeric");

                validData = true;
            }
            else
            {
                validData = false;
            }
            // Cached even on failure, so ProviderInfo then holds an empty object.
            this.ProviderInfo = data;

            return this.ProviderInfo;
        }

        /// <summary>
        /// Fetch the signal informations
        /// </summary>
        public DataContainer fetchSignalData()
        {
            DataContainer data = new DataContainer();

            StringBuilder getUrl = new StringBuilder();
            getUrl.Append(protocol);
            getUrl.Append(Settings.Default.Host);
            getUrl.Append("/api/device/signal");

            string searchResult = this.fetchPage(getUrl.ToString());

            if (searchResult.Contains("response"))
            {
                XDocument doc = XDocument.Parse(searchResult);

                // GetValue strips "dBm", "dB" and "&gt;=", so replies like "-95dBm" parse as -95.
                data.RsrpQuality = this.GetIntValue(doc, "rsrp");
                data.RsrqQuality = this.GetIntValue(doc, "rsrq");
                data.SinrQuality = this.GetIntValue(doc, "sinr");
                data.RssiQuality = this.GetIntValue(doc, "rssi");
                string tmpCellId = string.Empty;

                // The stored setting is cast straight to the enum; any value other than
                // Hexadecimal takes the raw-text branch below.
                CellIdFormatting = (CellIdFormatting)Settings.Default.CellIdFormatting;

                if (this.CellIdFormatting == CellIdFormatting.Hexadecimal)
                {
                    // A cell_id that is not numeric parses to 0 and is shown as "0".
                    int cellid = this.GetIntValue(doc, "cell_id");
                    // Example: cell_id 25601025 becomes hex "186a401". That is longer than 5
                    // characters, so a dash goes before the last two: "186a4-01". Ids of 5 or
                    // fewer hex digits stay unsplit.
                    tmpCellId = cellid.ToString("X").ToLower();
                    if (tmpCellId.Length > 5)
                    {
                        tmpCellId = tmpCellId.Insert(tmpCellId.Length - 2, "-");
                    }
                }
                else
                {
                    tmpCellId = this.GetValue(doc, "cell_id");
                }

                data.CellId = tmpCellId;
                // The raw mode number, which GetMode turns into display text.
                data.ConnectionMode = this.GetIntValue(doc, "mode");
            }
            else
            {
                // ParseErrorCode returns 0 unless the text contains "code", so a reply without it
                // logs as 0.
                LogWriter.Instance.WriteToLog("Device/signal response error => " + this.ParseErrorCode(searchResult));

                validData = false;
            }

            #region TrafficStatistics
            // Traffic is fetched even when the signal request failed, so the returned object can
            // be partly filled; a traffic failure is not logged and does not touch validData.
            StringBuilder getUrl2 = new StringBuilder();
            getUrl2.Append(protocol);
            getUrl2.Append(Settings.Default.Host);
            getUrl2.Append("/api/monitoring/traffic-statistics");

            string searchResult2 = this.fetchPage(getUrl2.ToString());

            if (searchResult2.Contains("response"))
            {
                XDocument doc = XDocument.Parse(searchResult2);

                data.ConnectionTime = this.GetIntValue(doc, "TotalConnectTime");
                data.CurrentDownloadRate = this.GetIntValue(doc, "CurrentDownloadRate");
                data.CurrentUploadRate = this.GetIntValue(doc, "CurrentUploadRate");

                // The totals are read as long, while the rates and connect time use int. A value
                // outside a type's range fails TryParse and becomes 0.
                data.CurrentDownload = this.GetLongValue(doc, "CurrentDownload");
                data.CurrentUpload = this.GetLongValue(doc, "CurrentUpload");
            }

            #endregion TrafficStatistics

            return data;
        }

        /// <summary>
        /// Method to fetch a web page as a string type.
        /// </summary>
        private string fetchPage(string url)
        {
            try
            {
                Uri address = new Uri(url);

                HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(address);

                // The token header is added only once a token is known, so the first home-page
                // fetch goes out without it.
                if (this.CsrfToken != String.Empty)
                {
                    httpWReq.Headers.Add("__RequestVerificationToken", this.CsrfToken);
                }
                // With a session, the cookie string is sent by hand. Without one, an empty
                // CookieContainer is attached, because HttpWebResponse.Cookies is only filled when
                // a container is set. That is how the login's home-page fetch captures SessionID.
                if (this.sid != string.Empty)
                {
                    httpWReq.Headers.Add("Cookie", this.sid);
                }
                else
                {
                    httpWReq.CookieContainer = new CookieContainer();
                }

                httpWReq.UserAgent = GlobalVar.UserAgent;
                httpWReq.Referer = "http://192.168.8.1/html/home.html";
                // A reply slower than 3000 ms raises a WebException, which is returned as text
                // with its Timeout status.
                httpWReq.Timeout = 3000;

                HttpWebResponse httpWRes = (HttpWebResponse)httpWReq.GetResponse();

                if (httpWRes.StatusCode == HttpStatusCode.OK)
                {
                    // Replaced on every 200 reply. Once sid is set no container is attached, so
                    // this usually stores an empty collection.
                    this.Cookies = httpWRes.Cookies;
                    StreamReader sr = new StreamReader(httpWRes.GetResponseStream());

                    string data = sr.ReadToEnd();

                    httpWRes.Close();
                    return data;
                }

                return "response error";
            }
            catch (WebException ex)
            {
                return string.Format("WebException Raised. The following error occured : {0}", ex.Status);
            }
            catch (Exception ex)
            {
                return string.Format("The following Exception was raised : {0}", ex.Message);
            }
        }

        /// <summary>
        /// Post an XML request and return the response as a string type.
        /// </summary>
        public string XmlHttpRequest(string urlString, string xmlContent)
        {
            // Unlike fetchPage this throws on failure, wrapping the message in a plain Exception,
            // and returns an empty text when the status is not 200.
            string serverResponse = String.Empty;
            HttpWebRequest http_request = null;
            HttpWebResponse http_response = null;

            http_request = (HttpWebRequest)WebRequest.Create(urlString);

            try
            {
                // Redirects are not followed. A redirect reply has a non-200 status, so the method
                // returns an empty string.
                http_request.AllowAutoRedirect = false;
                // The body is encoded as ASCII. The XML built in this class holds Base64 or hex
                // text, which ASCII encodes without loss.
                byte[] buff = Encoding.ASCII.GetBytes(xmlContent);

                http_request.Method = "POST";

                if (this.CsrfToken != String.Empty)
                {
                    http_request.Headers.Add("__RequestVerificationToken", this.CsrfToken);
                }

                http_request.Headers.Add("Accept-Language", "de,en-US;q=0.7,en;q=0.3");
                http_request.Headers.Add("Accept-Encoding", "gzip, deflate");
                // Decompression matches the Accept-Encoding header above, so a compressed body is
                // read back as text.
                http_request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                http_request.ContentType = "application/x-www-form-urlencoded";

                http_request.Headers.Add("X-Requested-With", "XMLHttpRequest");

                // Before login succeeds, the SessionID cookie from the last GET is sent.
                // Cookie.ToString gives "SessionID=value", which is the Cookie header form. After
                // login, sid is sent instead.
                if (this.validSessionId == false)
                {
                    if (this.Cookies.Count > 0)
                    {
                        http_request.Headers.Add("Cookie", this.Cookies["SessionID"].ToString());
                    }
                }
                else
                {
                    if (this.sid != string.Empty)
                    {
                        http_request.Headers.Add("Cookie", this.sid);
                    }
                }

                // ContentLength must equal the byte count written below, or the request stream
                // rejects the write.
                http_request.ContentLength = buff.Length;
                http_request.UserAgent = GlobalVar.UserAgent;
                http_request.Referer = "http://192.168.8.1/html/home.html";

                using (System.IO.Stream stream = http_request.GetRequestStream())
                {
                    stream.Write(buff, 0, buff.Length);
                    stream.Close();
                }

                http_response = (HttpWebResponse)http_request.GetResponse();

                if (http_response.StatusCode == HttpStatusCode.OK)
                {
                    if (http_response.Headers.Count > 0)
                    {
                        WebHeaderCollection headers = http_response.Headers;
                        // Each header name is matched with Contains, and a later match overwrites
                        // an earlier one.
                        foreach (String headerName in headers.AllKeys)
                        {
                            if (headerName.Contains("Set-Cookie"))
                            {
                                // The Set-Cookie value becomes the new sid with its last 18
                                // characters cut off, and later requests send it as the Cookie
                                // header.
                                sid = headers[headerName];
                                sid = sid.Remove(sid.Length - 18);
                                LogWriter.Instance.WriteToLog("SessionID cookie update by login");
                            }
                            if (headerName.Contains("__RequestVerificationTokenone"))
                            {
                                // The token from this header replaces CsrfToken for every
                                // following request.
                                this.CsrfToken = headers[headerName];
                                LogWriter.Instance.WriteToLog("__RequestVerificationTokenone received");
                            }
                        }
                    }

                    using (Stream stream = http_response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            serverResponse = reader.ReadToEnd();
                        }
                    }
                }

                http_response.Close();
            }
            catch (System.Net.WebException ex)
            {
                // Both handlers rethrow a plain Exception carrying only the message, so callers
                // such as GetSessionId and SetNetBandLTE see it as a general exception.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                http_response = null;
                http_request = null;
            }

            return serverResponse;
        }

        /// <summary>
        /// Fetch or refresh the SessionId
        /// </summary>
        private ControlResponse GetSessionId()
        {
            StringBuilder builder;
            string searchResult;
            string decPass;
            XDocument doc;

            // Cleared first, so every path that does not reach a success leaves the session marked
            // invalid.
            this.validSessionId = false;

            AccessMethod am = (AccessMethod)Settings.Default.AccessMethod;

            switch (am)
            {
                case AccessMethod.Token:
                    builder = new StringBuilder();
                    builder.Append(protocol);
                    builder.Append(Settings.Default.Host);
                    builder.Append("/api/webserver/token");

                    searchResult = this.fetchPage(builder.ToString());
                    if (searchResult.Contains("response"))
                    {
                        doc = XDocument.Parse(searchResult);

                        this.validSessionId = true;

                        // Only the token is stored here; sid stays empty, so later GETs carry no
                        // Cookie header of their own.
                        this.CsrfToken = this.GetValue(doc, "token");

                        LogWriter.Instance.WriteToLog("Login was successful... (Token method)");

                        return ControlResponse.Successful;
                    }
                    LogWriter.Instance.WriteToLog("Get Token failed!");
                    // The error code is logged only when the reply is an error document. Any
                    // failure returns WebException.
                    if (searchResult.Contains("error"))
                    {
                        LogWriter.Instance.WriteToLog("Token Error => Code: " + this.ParseErrorCode(searchResult).ToString());
                    }
                    return ControlResponse.WebException;

                case AccessMethod.Login:
                    // The user name is fixed, and the XML bodies below also hard-code it.
                    string Username = "admin";
                    // The stored password is decrypted from settings into plain text for the
                    // hashing below.
                    decPass = CryptString.ToInsecureString(CryptString.DecryptString(Settings.Default.Password));

                    StringBuilder home = new StringBuilder();
                    home.Append(protocol);
                    home.Append(Settings.Default.Host);
                    home.Append("/html/home.html");

                    StringBuilder getLogIn = new StringBuilder();
                    getLogIn.Append(protocol);
                    getLogIn.Append(Settings.Default.Host);
                    getLogIn.Append("/api/user/login");

                    // get Cookies and Csrf Token
                    string homeSite = this.fetchPage(home.ToString());
                    // Only the WebException marker from fetchPage is checked. Other failure texts
                    // go on to the HTML parse, find no token, and fall to the Base64 login.
                    if (homeSite.Contains("WebException"))
                    {
                        LogWriter.Instance.WriteToLog("get SessionId failed");
                        return ControlResponse.WebException;
                    }

                    HtmlAgilityPack.HtmlDocument hDoc = new HtmlAgilityPack.HtmlDocument();
                    hDoc.LoadHtml(homeSite);

                    // Get the Csrf Token
                    HtmlAgilityPack.HtmlNode node = hDoc.DocumentNode.SelectSingleNode("//meta[@name='csrf_token'][last()]");

                    if (node != null)
                    {
                        this.CsrfToken = node.Attributes["content"].Value;
                        LogWriter.Instance.WriteToLog("csrf_token received");

                        // Uses the SessionID cookie that the home-page GET captured through its
                        // CookieContainer.
                        this.sid = this.Cookies["SessionID"].ToString();
                        LogWriter.Instance.WriteToLog("SessionID cookie received");

                        // Login with SHA256
                        string postLogin = XmlHeader + "<request><Username>admin</Username><Password>" + Base64Encode(SHA256(Username + Base64Encode(SHA256(decPass)) + this.CsrfToken)) + "</Password><password_type>4</password_type></request>";
                        // The reply is lowercased so that "OK" in the response matches.
                        string login = this.XmlHttpRequest(getLogIn.ToString(), postLogin).ToLower();
                        if (login.Contains("ok"))
                        {
                            this.validSessionId = true;
                            LogWriter.Instance.WriteToLog("Login was successful...");
                            return ControlResponse.Successful;
                        }
                        else
                        {
                            if (login.Contains("error"))
                            {
                                int loginError = this.ParseErrorCode(login);
                                // The error code decides between LoginBlocked and WebException.
                                return this.GetErrorResponse(loginError);
                            }
                        }
                    }
                    else
                    {
                        LogWriter.Instance.WriteToLog("No csrf_token try another login method...");

                        // Login with Base64
                        string postLogin = XmlHeader + "<request><Username>admin</Username><Password>" + Base64Encode(decPass) + "</Password></request>";
                        string login = this.XmlHttpRequest(getLogIn.ToString(), postLogin).ToLower();
                        if (login.Contains("ok"))
                        {
                            this.validSessionId = true;
                            LogWriter.Instance.WriteToLog("Login was successful...");
                            return ControlResponse.Successful;
                        }
                        else
                        {
                            if (login.Contains("error"))
                            {
                                int loginError = this.ParseErrorCode(login);
                                return this.GetErrorResponse(loginError);
                            }
                        }
                    }
                    // A reply with neither "ok" nor "error" leaves the switch and ends as
                    // WebException.
                    break;

                default:
                    break;
            }
            return ControlResponse.WebException;
        }

        /// <summary>
        /// Base64 encode a string
        /// </summary>
        private static string Base64Encode(string plainText)
        {
            // Encodes as UTF-8 before Base64, so non-ASCII password characters are kept.
            byte[] utf8bytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(utf8bytes);
        }

        /// <summary>
        /// Returns the UTF-8 digest as 64 lowercase hex characters; the login hashing above relies
        /// on that exact text form.
        /// </summary>
        private static string SHA256(string value)
        {
            StringBuilder Sb = new StringBuilder();

            using (SHA256 hash = SHA256Managed.Create())
            {
                Byte[] result = hash.ComputeHash(Encoding.UTF8.GetBytes(value));

                foreach (Byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }

        /// <summary>
        /// Get a Value from the XML Document
        /// </summary>
        private string GetValue(XDocument doc, string name, string sector = "response")
        {
            // The sector is the root element name: "response" for data, "error" for error replies
            // in ParseErrorCode.
            XElement response = doc.Element(sector);

            // Strips ">=" prefixes and units so values like "-95dBm" or "&gt;=-51dBm" parse as
            // plain numbers. "dBm" goes before "dB" so no stray "m" is left.
            return response.Element(name).Value.Replace("&gt;=", "").Replace("dBm", "").Replace("dB", "");
        }

        /// <summary>
        /// Get an int Value from the XML Document
        /// </summary>
        private int GetIntValue(XDocument doc, string name, bool positive = false, string sector = "response")
        {
            // Also strips an unescaped ">=". With positive set, every minus sign goes too. Text
            // that still is not an integer gives 0.
            string value = this.GetValue(doc, name, sector).Replace(">=", "");

            if (positive)
            {
                value = value.Replace("-", "");
            }

            int ret = 0;

            int.TryParse(value, out ret);

            return ret;
        }

        /// <summary>
        /// Get a long Value from the XML Document
        /// </summary>
        private long GetLongValue(XDocument doc, string name)
        {
            // Unlike GetIntValue, this does not strip ">=", so only the cleaning in GetValue
            // applies.
            string value = this.GetValue(doc, name);

            long ret = 0;

            long.TryParse(value, out ret);

            return ret;
        }

        /// <summary>
        /// Generate Stream type from String
        /// </summary>
        public Stream GenerateStreamFromString(string s)
        {
            // The writer is not disposed, because that would close the stream it fills. The
            // position is reset so the caller reads from the start, and the caller owns the
            // returned stream.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Parse an Errorcode
        /// </summary>
        private int ParseErrorCode(string error)
        {
            // Parses only text containing "code" and reads error/code with its sign removed;
            // anything else gives 0.
            if (error.Contains("code"))
            {
                XDocument doc = XDocument.Parse(error);

                return this.GetIntValue(doc, "code", true, "error");
            }
            return 0;
        }

        /// <summary>
        /// Get the Error response
        /// </summary>
        private ControlResponse GetErrorResponse(int errorCode)
        {
            // Every code is logged. The five listed codes map to LoginBlocked; 108004, 108005 and
            // unknown codes map to WebException. blockTime is not changed here.
            LogWriter.Instance.WriteToLog("Login Error => Code: " + errorCode.ToString());

            switch (errorCode)
            {
                case 108001:
                case 108002:
                case 108003:
                case 108006:
                case 108007:
                    return ControlResponse.LoginBlocked;
                case 108004:
                case 108005:
                default:
                    return ControlResponse.WebException;
            }
        }

        /// <summary>
        /// Get the Mode as Text
        /// </summary>
        public static string GetMode(int mode)
        {
            // Only 0, 2 and 7 have names; any other value is shown as its number, for example 3
            // gives "Mode 3".
            switch (mode)
            {
                case 0:
                    return "GSM (2G)";

                case 2:
                    return "UMTS (3G)";

                case 7:
                    return "LTE (4G)";

                default:
                    return "Mode " + mode;
            }
        }
    }
}
