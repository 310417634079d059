/*
 * A department group with an integer code and English and Arabic names.
 */
namespace Models.Common
{
    public class DepartmentsGroupModel
    {
        public string Arabic_Name { get; set; }
        public int DepartmentGroupCode { get; set; }
        public string Name { get; set; }
    }
}
