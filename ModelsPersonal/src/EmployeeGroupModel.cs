using System;

namespace Models.Personal
{
    /// <summary>
    /// A group employees are put in; an EmployeeGroupCode marks an existing group.
    /// </summary>
    public class EmployeeGroupModel
    {
        public int? EmployeeGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
