/*
 * Wraps a single nullable HowToMeasureCode, which is null by default.
 */
namespace Models.PMS
{
    public class HowToMeasureModel
    {
        public int? HowToMeasureCode { get; set; }
    }
}
