/*
 * One health card row: a nullable code and issue and expiry dates, each as DateTime and Hijri
 * text.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class HealthCardGridModel
    {
        public int? HealthCardCode { get; set; }
        public DateTime? IssueDate { get; set; }
        public string IssueDateHijri { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string ExpireDateHijri { get; set; }
    }
}
