namespace TELVONIA.Common.DTO
{
    /// <summary>
    /// 登录返回实体
    /// </summary>
    public class LoginDTO
    {
        /// <summary>
        /// 单位名称
        /// </summary>
        public string dwmc { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string preferred_username { get; set; }
        /// <summary>
        /// 级另
        /// </summary>
        public int account_level { get; set; }
        /// <summary>
        /// token到期日 以UTC时间戳表示
        /// </summary>
        public long exp { get; set; }
    }
}
