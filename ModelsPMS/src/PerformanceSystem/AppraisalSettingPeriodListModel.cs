/*
 * Declares AppraisalSettingPeriodListModel with no members, so instances carry no data.
 */
namespace Models.PMS.PerformanceSystem
{
    public class AppraisalSettingPeriodListModel
    {
    }
}
