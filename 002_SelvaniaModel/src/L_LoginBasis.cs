namespace Selvania.Model
{
    /// <summary>
    /// 登录请求
    /// </summary>
    public class L_LoginBasis
    {
        public string account { get; set; }

        public string password { get; set; }
    }
}
