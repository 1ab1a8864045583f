// Router stand-in: a plain replacement for a Huawei LTE router's web API, not a router. It serves on
// http://127.0.0.1:PORT/ only the paths that HuaweiNet calls, from its own state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RouterStub
{
	public class Router
	{
		private const string Declaration = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

		public string Password;
		public bool Csrf = true;
		public string Rsrp = "-95dBm", Rsrq = "-9dB", Sinr = "12dB", Rssi = "-67dBm", CellId = "1234567";
		public string LteBand = "7FFFFFFF";

		private readonly HttpListener listener = new HttpListener();
		private readonly object sync = new object();
		private readonly HashSet<string> tokens = new HashSet<string>();
		private readonly HashSet<string> loggedIn = new HashSet<string>();
		private readonly Dictionary<string, string[]> homeTokens = new Dictionary<string, string[]>();
		private readonly DateTime started = DateTime.Now;
		private int failures;

		public Router(int port, string password)
		{
			Password = password;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				lock (sync)
				{
					try
					{
						Handle(context);
					}
					catch (Exception)
					{
						context.Response.Abort();
					}
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string body = new StreamReader(request.InputStream).ReadToEnd();
			string session = Session(request.Headers["Cookie"]);
			string token = request.Headers["__RequestVerificationToken"];
			string reply;

			switch (request.Url.AbsolutePath)
			{
				case "/api/webserver/token":
					reply = Response("<token>" + Issue() + "</token>");
					break;
				case "/html/home.html":
					string id = NewId();
					homeTokens[id] = new[] { NewId(), NewId() };
					context.Response.Headers.Add("Set-Cookie", "SessionID=" + id + "; path=/; HttpOnly");
					reply = "<!DOCTYPE html><html><head><title>Home</title>"
						+ (Csrf ? "<meta name=\"csrf_token\" content=\"" + homeTokens[id][0] + "\"/><meta name=\"csrf_token\" content=\"" + homeTokens[id][1] + "\"/>" : "")
						+ "</head><body></body></html>";
					break;
				case "/api/user/login":
					reply = Login(context, body, session, token);
					break;
				default:
					reply = (token != null && tokens.Contains(token)) || (session != null && loggedIn.Contains(session)) ? Api(request, body) : Error(100003);
					break;
			}

			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			// Like the router's web server, a request that accepts gzip gets its reply packed.
			if ((request.Headers["Accept-Encoding"] ?? "").Contains("gzip"))
			{
				MemoryStream packed = new MemoryStream();
				using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress))
				{
					gzip.Write(bytes, 0, bytes.Length);
				}
				bytes = packed.ToArray();
				context.Response.AddHeader("Content-Encoding", "gzip");
			}
			context.Response.ContentType = reply.StartsWith("<!") ? "text/html" : "text/xml";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private string Login(HttpListenerContext context, string body, string session, string token)
		{
			if (session == null || !homeTokens.ContainsKey(session) || (Csrf && Array.IndexOf(homeTokens[session], token) < 0))
			{
				return Error(125002);
			}
			if (failures >= 3)
			{
				return Error(108007);
			}

			XElement login = XDocument.Parse(body).Root;
			string user = (string)login.Element("Username");
			string expected = (string)login.Element("password_type") == "4"
				? Base64(Sha256(user + Base64(Sha256(Password)) + token))
				: Base64(Password);
			if (user != "admin" || (string)login.Element("Password") != expected)
			{
				failures++;
				return Error(user != "admin" ? 108001 : 108006);
			}

			failures = 0;
			string id = NewId();
			loggedIn.Add(id);
			context.Response.Headers.Add("Set-Cookie", "SessionID=" + id + "; path=/; HttpOnly");
			context.Response.Headers.Add("__RequestVerificationTokenone", Issue());
			context.Response.Headers.Add("__RequestVerificationTokentwo", Issue());
			return Response("OK");
		}

		private string Api(HttpListenerRequest request, string body)
		{
			int seconds = (int)(DateTime.Now - started).TotalSeconds;
			switch (request.Url.AbsolutePath)
			{
				case "/api/net/net-mode":
					if (request.HttpMethod == "POST")
					{
						LteBand = (string)XDocument.Parse(body).Root.Element("LTEBand");
						return Response("OK");
					}
					return Response("<NetworkMode>03</NetworkMode><NetworkBand>3FFFFFFF</NetworkBand><LTEBand>" + LteBand + "</LTEBand>");
				case "/api/monitoring/status":
					return Response("<ConnectionStatus>901</ConnectionStatus><SignalIcon>4</SignalIcon><RoamingStatus>0</RoamingStatus><ServiceStatus>2</ServiceStatus>");
				case "/api/device/information":
					// Device, provider, status and net-mode values are fixed text in this stub,
					// while a real router reports its own.
					return Response("<DeviceName>LTE Router Stand-in</DeviceName><SerialNumber>STUB0000000001</SerialNumber><Imei>356789012345678</Imei><Imsi>262019876543210</Imsi><HardwareVersion>WL1.0</HardwareVersion><SoftwareVersion>1.0.0.0</SoftwareVersion>");
				case "/api/net/current-plmn":
					return Response("<State>0</State><FullName>Stand-in Mobile</FullName><ShortName>Stand-in</ShortName><Numeric>26201</Numeric><Rat>7</Rat>");
				case "/api/device/signal":
					return Response("<cell_id>" + CellId + "</cell_id><rsrq>" + Rsrq + "</rsrq><rsrp>" + Rsrp + "</rsrp><rssi>" + Rssi.Replace(">", "&gt;") + "</rssi><sinr>" + Sinr + "</sinr><mode>7</mode>");
				// This stub derives traffic from its own uptime at fixed rates, while a real
				// router reports the traffic it has carried. For example, after 10 seconds it
				// reports 2500000 bytes down and 500000 bytes up.
				case "/api/monitoring/traffic-statistics":
					return Response("<CurrentConnectTime>" + seconds + "</CurrentConnectTime><CurrentUpload>" + 50000L * seconds + "</CurrentUpload><CurrentDownload>" + 250000L * seconds
						+ "</CurrentDownload><CurrentDownloadRate>250000</CurrentDownloadRate><CurrentUploadRate>50000</CurrentUploadRate><TotalConnectTime>" + seconds + "</TotalConnectTime>");
				default:
					return Error(100002);
			}
		}

		private string Issue()
		{
			string token = NewId();
			tokens.Add(token);
			return token;
		}

		private static string Session(string cookie)
		{
			int start = cookie == null ? -1 : cookie.IndexOf("SessionID=");
			return start < 0 ? null : cookie.Substring(start + 10).Split(';')[0].Trim();
		}

		private static string NewId()
		{
			return Guid.NewGuid().ToString("N");
		}

		private static string Response(string inner)
		{
			return Declaration + "<response>" + inner + "</response>";
		}

		private static string Error(int code)
		{
			return Declaration + "<error><code>" + code + "</code><message></message></error>";
		}

		private static string Base64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		private static string Sha256(string text)
		{
			using (SHA256 hash = SHA256.Create())
			{
				return BitConverter.ToString(hash.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
			}
		}
	}
}
