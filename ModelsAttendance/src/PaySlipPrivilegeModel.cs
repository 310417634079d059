using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// The pay slips a security user may see: one salary type, for the employees of the levels listed.
    /// </summary>
    public class PaySlipPrivilegeModel
    {
        public int PaySlipPrivilegeId { get; set; }

        public int SecurityUserCode { get; set; }

        public int SalaryTypeCode { get; set; }

        public List<PaySlipPrivilegeLevelsModel> PaySlipPrivilegeLevels { get; set; }

        public DateTime CreationDate { get; set; }

        public int CreatedBy { get; set; }

        public DateTime? ModifyDate { get; set; }

        public int? ModifyBy { get; set; }
    }
}
