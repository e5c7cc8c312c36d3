namespace Selvania.Model
{
    /// <summary>
    /// 开台、擦台、预订
    /// </summary>
    public class OperateCateringTableModel
    {
        public long TableId { get; set; }

        /// <summary>
        /// 0 开台，1 擦台，2 预订
        /// </summary>
        public int OperateType { get; set; }

        public int NumberOfPeople { get; set; }
    }
}
