/*
 * A measure type with a nullable code, TargetValueTypeCode and HowToMeasureCode that default to 0,
 * and names.
 */
namespace Models.PMS
{
    public class MeasureTypeModel
    {
        public int? MeasureTypeCode { get; set; }
        public int TargetValueTypeCode { get; set; }
        public int HowToMeasureCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
