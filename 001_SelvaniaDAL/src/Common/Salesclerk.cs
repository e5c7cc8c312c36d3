namespace Selvania.Common.Global
{
    /// <summary>
    /// 当前登录的导购员
    /// </summary>
    public class Salesclerk
    {
        public string SalesclerkId { get; set; }
    }
}
