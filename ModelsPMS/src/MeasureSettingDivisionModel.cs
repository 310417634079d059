/*
 * Carries only a nullable MeasureSettingCode, which is null by default.
 */
namespace Models.PMS
{
    public class MeasureSettingDivisionModel
    {
        public int? MeasureSettingCode { get; set; }
    }
}
