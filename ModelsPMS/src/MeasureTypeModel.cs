/*
 * Holds a nullable type code plus TargetValueTypeCode and HowToMeasureCode as integers.
 */
namespace Models.PMS
{
    public class MeasureTypeModel
    {
        public int? MeasureTypeCode { get; set; }
        public int TargetValueTypeCode { get; set; }
        public int HowToMeasureCode { get; set; }
    }
}
