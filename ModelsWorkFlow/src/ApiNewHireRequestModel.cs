/*
 * A new hire request reduced to its nullable code and birth date.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiNewHireRequestModel
    {
        public int? NewHireRequestCode { get; set; }
        public DateTime? BirthDate { get; set; }
    }
}
