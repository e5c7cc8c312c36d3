namespace Selvania.Common
{
    /// <summary>
    /// 服务调用结果：成功标志、提示信息和数据
    /// </summary>
    public class ResultInfo<T>
    {
        public bool IsSucc { get; set; }

        public string Msg { get; set; }

        public T Data { get; set; }
    }
}
