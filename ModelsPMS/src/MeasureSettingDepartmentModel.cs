/*
 * Carries only a nullable MeasureSettingCode and holds no other data.
 */
namespace Models.PMS
{
    public class MeasureSettingDepartmentModel
    {
        public int? MeasureSettingCode { get; set; }
    }
}
