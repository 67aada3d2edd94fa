// Stand-in for the game's vocabulary server (not the real one): a small HTTP server on 127.0.0.1
// that answers the LV/*.aspx requests HttpDataAPI makes (also proxy-style absolute-form targets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace VocabServer
{
    /// <summary>One account, with every value kept as the game sent it.</summary>
    public class Account { public string ID, Password, Name, SD, GD, LD; }

    /// <summary>What the store file holds: accounts and saved progress, both keyed by the ID as sent.</summary>
    public class StoreData
    {
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Dictionary<string, string> Progress = new Dictionary<string, string>();
    }

    public class Server
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { WriteIndented = true, IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly string storeFile;
        readonly StoreData data;
        readonly JsonDocument schools;
        readonly object gate = new object();
        TcpListener listener;

        public Server(string storeFile)
        {
            this.storeFile = Path.GetFullPath(storeFile);
            data = File.Exists(this.storeFile) ? JsonSerializer.Deserialize<StoreData>(File.ReadAllText(this.storeFile), JsonOptions) ?? new StoreData() : new StoreData();
            schools = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schools.json")));
        }

        /// <summary>Listens on 127.0.0.1:port (0 = a free port) and returns the port.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            TcpListener l = listener;
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await l.AcceptTcpClientAsync(); } catch { return; }
                    _ = Task.Run(() => Serve(client));
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Stops listening (the store file is already up to date).</summary>
        public void Stop() { listener?.Stop(); listener = null; }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream s = client.GetStream())
            {
                try
                {
                    string[] first = ReadLine(s).Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(s); line.Length > 0; line = ReadLine(s))
                    {
                        int c = line.IndexOf(':');
                        if (c > 0) headers[line.Substring(0, c).Trim()] = line.Substring(c + 1).Trim();
                    }
                    byte[] body = new byte[headers.TryGetValue("Content-Length", out string length) ? int.Parse(length) : 0];
                    s.ReadExactly(body);
                    string answer = Handle(first.Length > 1 ? first[1] : "/", Encoding.UTF8.GetString(body));
                    byte[] payload = Encoding.UTF8.GetBytes(answer ?? "Not Found");
                    string head = "HTTP/1.1 " + (answer != null ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                        + payload.Length + "\r\nConnection: close\r\n\r\n";
                    s.Write(Encoding.ASCII.GetBytes(head));
                    s.Write(payload);
                }
                catch (Exception) { }
            }
        }

        static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            for (int b = s.ReadByte(); b >= 0 && b != '\n'; b = s.ReadByte()) if (b != '\r' && sb.Length < 65536) sb.Append((char)b);
            return sb.ToString();
        }

        /// <summary>Answers one request; null means 404.</summary>
        string Handle(string target, string body)
        {
            int scheme = target.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                int slash = target.IndexOf('/', scheme + 3);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int q = target.IndexOf('?');
            string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q)).TrimStart('/');
            var p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (q < 0 ? "" : target.Substring(q + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                if (!p.ContainsKey(key)) p[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1)); // '+' kept as is
            }
            string Get(string k) => p.TryGetValue(k, out string v) ? v : "";

            lock (gate)
            {
                switch (path.ToLowerInvariant())
                {
                    case "lv/checkaccount.aspx":
                        return data.Accounts.ContainsKey(Get("ID")) ? "YES" : "NO";
                    case "lv/regist.aspx":
                        if (Get("ID").Length == 0 || data.Accounts.ContainsKey(Get("ID"))) return "Failure";
                        data.Accounts[Get("ID")] = new Account { ID = Get("ID"), Password = Get("PWS"), Name = Get("NAME"), SD = Get("SD"), GD = Get("GD"), LD = Get("LD") };
                        Save();
                        return "OK";
                    case "lv/loginstatus.aspx":
                        return data.Accounts.TryGetValue(Get("ID"), out Account a) && a.Password == Get("PID") ? "Success" : "Failure";
                    case "lv/appdata.aspx":
                        if (Get("Type") == "2")
                            return data.Progress.TryGetValue(Get("ID"), out string text) && text.Length > 0 ? PlainName(text) : "NO";
                        if (Get("Type") != "1") return null;
                        string form = FormField(body, "postData");
                        if (form == null || Get("ID").Length == 0) return "Failure";
                        data.Progress[Get("ID")] = form;
                        Save();
                        return "OK";
                    case "lv/schooldata.aspx":
                        return SchoolData(Get("QD"), Unicode(Get("PD")), Unicode(Get("CD")), Unicode(Get("SD")));
                    default:
                        return null;
                }
            }
        }

        static string FormField(string body, string name)
        {
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq)) == name)
                    return eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return null;
        }

        string SchoolData(string qd, string pd, string cd, string sd)
        {
            JsonElement node = schools.RootElement;
            string[] route = qd switch
            {
                "1" => new string[0],
                "2" => new[] { pd },
                "3" => new[] { pd, cd },
                "4" => new[] { pd, cd, sd, "classes" },
                "5" => new[] { pd, cd, sd, "groups" },
                _ => null,
            };
            if (route == null) return null;
            foreach (string step in route)
                if (node.ValueKind != JsonValueKind.Object || !node.TryGetProperty(step, out node)) return "null";
            var names = new List<string>();
            if (node.ValueKind == JsonValueKind.Object) foreach (JsonProperty prop in node.EnumerateObject()) names.Add(prop.Name);
            else if (node.ValueKind == JsonValueKind.Array) foreach (JsonElement e in node.EnumerateArray()) names.Add(e.GetString());
            if (names.Count == 0) return "null";
            var sb = new StringBuilder();
            foreach (string n in names)
            {
                foreach (char ch in n) sb.Append("\\u").Append(((int)ch).ToString("X4"));
                sb.Append(',');
            }
            return sb.ToString();
        }

        /// <summary>Turns HttpDataAPI.Encode's \uXXXX form back into plain text.</summary>
        static string Unicode(string s) =>
            Regex.Replace(s, @"\\u([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());

        /// <summary>The saved progress with ProgressData.Name as plain text, as the server keeps names.</summary>
        static string PlainName(string text)
        {
            JsonNode doc = JsonNode.Parse(text);
            if (doc?["ProgressData"]?["Name"] is JsonValue name) name.ReplaceWith(Unicode(name.GetValue<string>()));
            return doc.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        void Save()
        {
            string dir = Path.GetDirectoryName(storeFile);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            string tmp = storeFile + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(data, JsonOptions));
            File.Move(tmp, storeFile, true);
        }
    }
}
