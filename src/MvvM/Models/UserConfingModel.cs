/*
 * The user record exchanged with the membership server as JSON and saved encrypted on disk; its
 * lowercase property names are the JSON keys.
 */
namespace SelneTor.MvvM.Models
{
    /// <summary>
    /// 登录用户信息
    /// </summary>
    public class UserConfingModel
    {
        public string username { get; set; }

        public string logintype { get; set; }

        public string openid { get; set; }

        public string code { get; set; }

        /// <summary>
        /// 1为会员，0为非会员
        /// </summary>
        public int isreg { get; set; }

        //会员到期时间
        public string expiretime { get; set; }
    }
}
