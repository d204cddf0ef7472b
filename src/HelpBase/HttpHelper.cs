/*
 * Sends form-encoded POST requests to the membership server. Every request passes through Post,
 * which rereads the server address from Config.ini each time and turns any failure into a logged
 * null, so callers only need to test for null or empty text.
 */
using Newtonsoft.Json;
using SelneTor.MvvM.Models;
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace SelneTor.HelpBase
{
    /// <summary>
    /// 会员服务器的请求
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// 会员服务器地址：配置文件 [Node] 中的 Server，未设置时为本机
        /// </summary>
        public static string ServerUrl
        {
            get
            {
                var url = AssemblyInfoHelpBase.ConfigurationIni.Read_ini("Server", "Node");
                return string.IsNullOrWhiteSpace(url) ? "http://127.0.0.1:8360/" : url;
            }
        }

        /// <summary>
        /// 以表单提交到服务器的接口，返回应答的文本；请求失败时返回null
        /// </summary>
        /// <param name="fields">依次为字段名和字段值</param>
        public static string Post(string action, params string[] fields)
        {
            try
            {
                // Fields are taken in name/value pairs. Values are escaped and null values are
                // sent as empty; names are sent unescaped. An odd trailing name is dropped by the
                // integer division. Example: ("username", "a b") gives username=a%20b.
                var form = string.Join("&", Enumerable.Range(0, fields.Length / 2).Select(i => $"{fields[2 * i]}={Uri.EscapeDataString(fields[2 * i + 1] ?? string.Empty)}"));
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    // The action is resolved relative to the server address, so a base path keeps
                    // its last segment only when it ends with a slash: /api/ plus login gives
                    // /api/login, but /api gives /login.
                    return client.UploadString(new Uri(new Uri(ServerUrl), action), form);
                }
            }
            catch (Exception ex)
            {
                LogHelpBase.LogException(ex, "http_log");
                return null;
            }
        }

        /// <summary>
        /// 提交并把应答的JSON读为用户信息，没有用户时返回null
        /// </summary>
        public static UserConfingModel PostUser(string action, params string[] fields)
        {
            var json = Post(action, fields);
            // A reply of the literal JSON null also deserializes to null, which is how an unknown
            // user comes back.
            return string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<UserConfingModel>(json);
        }

        /// <summary>
        /// 账号登录，新账号由服务器注册
        /// </summary>
        public static UserConfingModel Login(string username, string logintype)
        {
            return PostUser("login", "username", username, "logintype", logintype, "ptype", AssemblyInfoHelpBase.Ptype);
        }

        /// <summary>
        /// 查询会员到期：已到期时返回到期日期，否则返回 pdf360_null
        /// </summary>
        public static string GetExpireDate(string openid, string ptype)
        {
            // A failed request gives an empty string here rather than null.
            return Post("expire", "openid", openid, "ptype", ptype) ?? string.Empty;
        }

        /// <summary>
        /// 提交配置文件 [Node] 中的 OC 值（推广转化）
        /// </summary>
        public static void Post360SEMOcpc()
        {
            Post("ocpc", "oc", AssemblyInfoHelpBase.ConfigurationIni.Read_ini("OC", "Node"), "deviceid", AssemblyInfoHelpBase.DeviceID);
        }
    }
}
