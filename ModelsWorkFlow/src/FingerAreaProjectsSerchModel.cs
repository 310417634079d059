/*
 * Holds search criteria for finger area projects: a quick-search text with an IsQuickSearch flag,
 * one text per searchable field, and an int Status.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaProjectsSerchModel
    {
        public bool IsQuickSearch { get; set; }
        public string SrchArabicName { get; set; }
        public string SrchAreaCode { get; set; }
        public string SrchCostCenterCode { get; set; }
        public string SrchName { get; set; }
        public string SrchProjectCode { get; set; }
        public string SrchQuickSearch { get; set; }
        public int Status { get; set; }
    }
}
