/*
 * Describes a finger area: its codes and names, the points that outline it, the projects linked to
 * it, and the employees in it.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaModel
    {
        /// <summary>
        /// Nullable, so an area can be held before it has a code.
        /// </summary>
        public int? FingerAreaCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        /// <summary>
        /// Each point is a latitude and longitude pair of doubles.
        /// </summary>
        public List<FingerAreaPointModel> FingerAreaPoints { get; set; }
        public List<FingerAreaProjectDetailModel> FingerAreaProjectDetails { get; set; }
        /// <summary>
        /// Removed employees are held as bare int codes, while ListAreaEmployees holds full
        /// employee models.
        /// </summary>
        public List<int> ListRemovedEmployeesFromArea { get; set; }
        public List<Models.Personal.EmployeeModel> ListAreaEmployees { get; set; }
        public bool IsVisible { get; set; }
        public string AreaCode { get; set; }
        public string CostCenter { get; set; }
        public int SerialNo { get; set; }
        public string ShortName { get; set; }
    }
}
