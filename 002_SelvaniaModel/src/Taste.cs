namespace Selvania.Model
{
    /// <summary>
    /// 口味(Type 0)、加料(Type 1)、规格(Type 2)
    /// </summary>
    public class Taste
    {
        public long OnlineId { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public int Type { get; set; }

        public long ProductId { get; set; }
    }
}
