namespace Models.PMS
{
    public class MeasureTypeModel
    {
        public int? MeasureTypeCode { get; set; }
    }
}
