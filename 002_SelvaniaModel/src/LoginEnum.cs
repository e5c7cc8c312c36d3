namespace Selvania.Model
{
    /// <summary>
    /// 登录接口返回的错误码，名称即提示文字。
    /// </summary>
    public enum LoginEnum
    {
        账号不存在 = -1,
        密码错误 = -2,
        账号已停用 = -3,
    }
}
