namespace DAL
{
    /// <summary>
    /// RestClient 的请求方法
    /// </summary>
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
