/*
 * Ties one EmployeeCode to three nullable times: missing-out, fingerprint in and fingerprint out.
 * EmployeeCode is a plain int and is 0 if unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class TimeAttendanceModel
    {
        public int EmployeeCode { get; set; }
        public DateTime? MissingOutDate { get; set; }
        public DateTime? FingerprintInDate { get; set; }
        public DateTime? FingerprintOutDate { get; set; }
    }
}
