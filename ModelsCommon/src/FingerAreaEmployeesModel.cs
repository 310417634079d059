/*
 * Pairs a list of employee codes with a list of finger area codes; both lists start null.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class FingerAreaEmployeesModel
    {
        public List<int> EmployeeCodes { get; set; }
        public List<int> FingerAreaCodes { get; set; }
    }
}
