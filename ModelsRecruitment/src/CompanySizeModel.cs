/*
 * A named company size with an optional employee-count range running from FromEmployeesNumber to
 * ToEmployeesNumber.
 */
namespace Models.Recruitment
{
    public class CompanySizeModel
    {
        public int? CompanySizeCode { get; set; }

        public string Name { get; set; }

        public int? FromEmployeesNumber { get; set; }

        public int? ToEmployeesNumber { get; set; }
    }
}
