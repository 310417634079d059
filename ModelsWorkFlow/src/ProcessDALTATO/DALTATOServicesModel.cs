/*
 * Carries only an optional employee code, which is null when none is set.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ProcessDALTATO
{
    public class DALTATOServicesModel
    {
        public int? EmployeeCode { get; set; }
    }
}
