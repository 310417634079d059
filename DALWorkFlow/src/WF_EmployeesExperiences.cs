/*
 * Links an experience entry to a new hire request by that request's code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_EmployeesExperiences
    {
        public int EmployeesExperiencesId { get; set; }
        public int NewHireRequestCode { get; set; }
    }
}
