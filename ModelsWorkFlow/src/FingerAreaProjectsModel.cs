/*
 * Describes a finger area project: its names, project code, cost center code, who created it and
 * when, and its detail rows. CostCenterCode is a string here.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaProjectsModel
    {
        public int? FingerAreaProjectsCode { get; set; }
        public string ArabicName { get; set; }
        public string CostCenterCode { get; set; }
        public string Name { get; set; }
        public string ProjectCode { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public List<FingerAreaProjectDetailModel> FingerAreaProjectDetails { get; set; }
    }
}
