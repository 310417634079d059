using System;

namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Filters of the penalty types chart: the date range and the comma-separated departments of the user.
    /// </summary>
    public class PenaltiesTypesSearch
    {
        public DateTime FromPenaltyTypeDate { get; set; }
        public DateTime ToPenaltyTypeDate { get; set; }
        public string UserDepartment { get; set; }

        /// <summary>
        /// The departments as the screens post them; the same value as UserDepartment.
        /// </summary>
        public string SrchDepartment { get => UserDepartment; set => UserDepartment = value; }
    }
}
