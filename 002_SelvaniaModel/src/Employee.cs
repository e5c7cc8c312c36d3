namespace Selvania.Model
{
    /// <summary>
    /// 员工（导购员）
    /// </summary>
    public class Employee
    {
        public string sp_salesclerkid { get; set; }

        public string sp_salesclerk_name { get; set; }

        public string sp_salesclerk_phone { get; set; }
    }
}
