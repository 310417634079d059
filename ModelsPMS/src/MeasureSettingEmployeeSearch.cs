namespace Models.PMS
{
    public class MeasureSettingEmployeeSearch
    {
        public string PositionCodes { get; set; }
        public string LevelCodes { get; set; }
        public string DivisionsCodes { get; set; }
        public string DepartmentCodes { get; set; }
        public string SectionCodes { get; set; }
        public int? MeasureSettingCode { get; set; }
    }
}
