/*
 * Holds a keeping record to save; every field except the code is non-nullable, so an unset field
 * reads zero or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class KeepingApiSaveModel
    {
        public int? KeepingCode { get; set; }
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime FromDate { get; set; }
    }
}
