/*
 * Holds only an optional check time, which may be missing.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    public class FingerPrintInProjectModel
    {
        public DateTime? CheckDateTime { get; set; }
    }
}
