/*
 * Bindable table counts per status for a region view: all, free, ordering, in use, pre-printed,
 * awaiting settlement and cleared. Each count is stored through the inherited Set helper.
 */
namespace Selvania.Model
{
    public class RegionTableInfo : PropertyChangedBase
    {
        /// <summary>
        /// Each count is set independently, and CountOfAll is not computed from the others, so
        /// callers must keep the counts consistent when recounting.
        /// </summary>
        private int countOfAll;
        private int countOfFree;
        private int countOfOrdering;
        private int countOfUsing;
        private int countOfPrevPrint;
        /// <summary>
        /// All counts start at 0, and nothing here rejects negative values.
        /// </summary>
        private int countOfReceive;

        /// <summary>
        /// 全部
        /// </summary>
        public int CountOfAll
        {
            get { return countOfAll; }
            set { this.Set(ref countOfAll, value, q => q.CountOfAll, true); }
        }

        /// <summary>
        /// 空台
        /// </summary>
        public int CountOfFree
        {
            get { return countOfFree; }
            // Per the summaries, free, ordering and in use match the table Status values 0, 1 and
            // 2 documented on CateringTable.
            set { this.Set(ref countOfFree, value, q => q.CountOfFree, true); }
        }

        /// <summary>
        /// 点餐中
        /// </summary>
        public int CountOfOrdering
        {
            get { return countOfOrdering; }
            set { this.Set(ref countOfOrdering, value, q => q.CountOfOrdering, true); }
        }

        /// <summary>
        /// 使用中
        /// </summary>
        public int CountOfUsing
        {
            get { return countOfUsing; }
            set { this.Set(ref countOfUsing, value, q => q.CountOfUsing, true); }
        }

        /// <summary>
        /// 预打单
        /// </summary>
        public int CountOfPrevPrint
        {
            get { return countOfPrevPrint; }
            set { this.Set(ref countOfPrevPrint, value, q => q.CountOfPrevPrint, true); }
        }

        /// <summary>
        /// 待结单
        /// </summary>
        public int CountOfReceive
        {
            get { return countOfReceive; }
            set { this.Set(ref countOfReceive, value, q => q.CountOfReceive, true); }
        }

        /// <summary>
        /// Declared beside its property rather than with the other fields; like them, it starts at
        /// 0.
        /// </summary>
        private int countOfClearTable;
        /// <summary>
        /// 清台
        /// </summary>
        public int CountOfClearTable
        {
            get { return countOfClearTable; }
            set { this.Set(ref countOfClearTable, value, q => q.CountOfClearTable, true); }
        }
    }
}
