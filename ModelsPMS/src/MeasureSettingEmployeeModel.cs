/*
 * Ties an employee's code and name to a nullable MeasureSettingCode, with an IsSelected flag.
 */
namespace Models.PMS
{
    public class MeasureSettingEmployeeModel
    {
        public int? MeasureSettingCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public bool IsSelected { get; set; }
    }
}
