/*
 * Declares AppraisalEmployeeSubVerifyKPIWeightModel with no members, so instances carry no data.
 */
namespace Models.PMS.PerformanceSystem
{
    public class AppraisalEmployeeSubVerifyKPIWeightModel
    {
    }
}
