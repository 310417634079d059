using System;
using Models.Base;

namespace Models.Housing
{
    /// <summary>
    /// One employee's place in a staff room (HousingTransaction), and the search of the housing grid.
    /// </summary>
    public class HousingTransactionModel : IAuditModel
    {
        public int? Serial { get; set; }

        public int? EmployeeCode { get; set; }

        public string EmployeeName { get; set; }

        /// <summary>
        /// The employee's section; in a search, a comma separated list of the sections to show.
        /// </summary>
        public string SectionCode { get; set; }

        public string RoomNumber { get; set; }

        public string BuildingCode { get; set; }

        public int? HousingTypeCode { get; set; }

        public string HousingTypeName { get; set; }

        public string Position { get; set; }

        public DateTime? HousingDate { get; set; }
    }
}
