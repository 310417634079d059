/*
 * Carries a single optional measure setting code, nullable so it can be left unset.
 */
namespace Models.PMS
{
    public class MeasureSettingLevelModel
    {
        /// <summary>
        /// Null when no code has been assigned.
        /// </summary>
        public int? MeasureSettingCode { get; set; }
    }
}
