using System;

namespace Models.Base
{
    /// <summary>
    /// How many days before and after today a user may change attendance, with the user's names
    /// for the privilege grid. IsSelected marks users that have a stored setting.
    /// </summary>
    public class UserModifyAttendanceModel
    {
        public int? UserModifyAttendanceCode { get; set; }

        public int SecurityUserCode { get; set; }

        public int PeriodAllowedModifiedBeforeTodayDate { get; set; }

        public int PeriodAllowedModifiedAfterTodayDate { get; set; }

        public bool IsSelected { get; set; }

        public string UserName { get; set; }

        public string Name { get; set; }

        public string SecurityGroupName { get; set; }

        public string EmployeeName { get; set; }

        public int EmployeeCode { get; set; }

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
