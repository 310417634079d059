/*
 * An employee: a required int code, which is 0 if unset, with a Name and an Arabic_Name.
 */
namespace Models.Training
{
    public class EmployeeModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
