/*
 * Holds search criteria for a nullable measure setting: string lists of division, department,
 * section and position codes, and a byte list of level codes. Each list is null until assigned.
 */
using System.Collections.Generic;

namespace Models.PMS
{
    public class MeasureSettingEmployeeSearch
    {
        public int? MeasureSettingCode { get; set; }
        public List<string> DivisionsCodes { get; set; }
        public List<string> DepartmentCodes { get; set; }
        public List<string> SectionCodes { get; set; }
        public List<string> PositionCodes { get; set; }
        public List<byte> LevelCodes { get; set; }
    }
}
