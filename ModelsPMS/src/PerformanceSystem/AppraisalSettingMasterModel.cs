/*
 * Declares AppraisalSettingMasterModel with no members, so instances carry no data.
 */
namespace Models.PMS.PerformanceSystem
{
    public class AppraisalSettingMasterModel
    {
    }
}
