// 会员服务器的替身（stand-in）：真正的会员服务器在这里拿不到。
// 它在 127.0.0.1 的指定端口上以 HTTP 应答 SelneTor 的 HttpHelper 发出的请求（表单 POST），
// 用户保存在指定的 JSON 文件中：{ "users": [...], "ocpc": [...] }。
// 任何请求都不会让人成为会员：会员只来自事先写好的用户文件，到期日期已过的会员按非会员应答。
// 用法：MemberServer.exe 端口 用户文件
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MemberServer
{
    public class Program
    {
        //未到期或不是会员时的应答，与 SetLoginUIViewItem 比较的标记
        const string NotExpired = "pdf360_null";

        private readonly TcpListener listener;
        private readonly string usersFile;
        private readonly object sync = new object();

        public Program(int port, string usersFile)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.usersFile = usersFile;
        }

        //实际监听的端口（端口为0时由系统分配）
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public static void Main(string[] args)
        {
            var server = new Program(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine($"会员服务器替身：http://127.0.0.1:{server.Port}/ 用户文件 {args[1]}");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var requestLine = reader.ReadLine() ?? string.Empty;
                int length = 0;
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    {
                        length = int.Parse(line.Substring(15).Trim());
                    }
                    else if (line.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
                    {
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    }
                }
                // 表单是 URL 编码的 ASCII，字符数即字节数
                var body = new char[length];
                for (int read = 0, n; read < length && (n = reader.Read(body, read, length - read)) > 0; read += n) { }
                var parts = requestLine.Split(' ');
                var answer = Encoding.UTF8.GetBytes(Answer(parts.Length > 1 ? parts[1].Trim('/') : string.Empty, ParseForm(new string(body))));
                Write(stream, $"HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {answer.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(answer, 0, answer.Length);
            }
        }

        private static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static Dictionary<string, string> ParseForm(string form)
        {
            return form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => pair[0], pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty);
        }

        private string Answer(string action, Dictionary<string, string> form)
        {
            form.TryGetValue("username", out var username);
            form.TryGetValue("logintype", out var logintype);
            form.TryGetValue("openid", out var openid);
            lock (sync)
            {
                // 日期按原文保留
                var data = File.Exists(usersFile) ? JsonConvert.DeserializeObject<JObject>(File.ReadAllText(usersFile), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new JObject();
                var users = (JArray)(data["users"] ?? (data["users"] = new JArray()));
                var user = users.OfType<JObject>().FirstOrDefault(u => action == "login"
                    ? (string)u["username"] == username && (string)u["logintype"] == logintype
                    : !string.IsNullOrEmpty(openid) && (string)u["openid"] == openid);
                switch (action)
                {
                    case "login":
                        //新账号注册为非会员
                        if (user == null)
                        {
                            user = new JObject { ["username"] = username, ["logintype"] = logintype, ["openid"] = Guid.NewGuid().ToString("N"), ["code"] = string.Empty, ["isreg"] = 0, ["expiretime"] = null };
                            users.Add(user);
                            Save(data);
                        }
                        return AsAnswered(user);
                    case "userinfo":
                        return user == null ? "null" : AsAnswered(user);
                    case "expire":
                        //会员已到期时返回到期日期
                        return Expired(user) ? (string)user["expiretime"] : NotExpired;
                    case "ocpc":
                        var ocpc = (JArray)(data["ocpc"] ?? (data["ocpc"] = new JArray()));
                        ocpc.Add(form.TryGetValue("oc", out var oc) ? oc : string.Empty);
                        Save(data);
                        return "ok";
                }
                return string.Empty;
            }
        }

        //会员的到期日期已过
        private static bool Expired(JObject user)
        {
            return user != null && (int)user["isreg"] >= 1 && DateTime.TryParse((string)user["expiretime"], out var date) && date < DateTime.Now;
        }

        //已到期的会员按非会员应答（isreg 为 0），其余照记录原样，用户文件不改
        private static string AsAnswered(JObject user)
        {
            var answer = (JObject)user.DeepClone();
            if (Expired(user))
            {
                answer["isreg"] = 0;
            }
            return answer.ToString(Formatting.None);
        }

        private void Save(JObject data)
        {
            File.WriteAllText(usersFile, data.ToString());
        }
    }
}
