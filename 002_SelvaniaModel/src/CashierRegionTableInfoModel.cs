using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 收银房台信息：区域、桌台及各状态数量
    /// </summary>
    public class CashierRegionTableInfoModel
    {
        public List<Region> cateringRegionList { get; set; } = new List<Region>();

        public List<CateringTable> cateringTablePageList { get; set; } = new List<CateringTable>();

        public RegionTableInfo cateringTableCount { get; set; } = new RegionTableInfo();
    }
}
