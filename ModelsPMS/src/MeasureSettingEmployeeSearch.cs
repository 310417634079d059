namespace Models.PMS
{
    public class MeasureSettingEmployeeSearch
    {
        public int? MeasureSettingCode { get; set; }
    }
}
