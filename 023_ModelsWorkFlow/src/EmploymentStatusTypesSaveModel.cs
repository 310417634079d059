/*
 * Posts a single EmploymentStatusTypesCode integer for an employment status type.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmploymentStatusTypesSaveModel
    {
        public int EmploymentStatusTypesCode { get; set; }
    }
}
