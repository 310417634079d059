/*
 * Carries only a nullable MeasureSettingCode, which is null by default.
 */
namespace Models.PMS
{
    public class MeasureSettingSectionModel
    {
        public int? MeasureSettingCode { get; set; }
    }
}
