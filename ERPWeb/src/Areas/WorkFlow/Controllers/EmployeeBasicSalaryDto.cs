/*
 * Plain data holder pairing an integer employee code with a double amount.
 */
using System.Web;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class EmployeeBasicSalaryDto
    {
        public int EmployeeCode { get; set; }
        public double Amount { get; set; }
    }

}
