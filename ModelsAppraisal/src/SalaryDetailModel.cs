/*
 * Holds an employee's total salary and an amount as plain doubles.
 */
#region #USING
#endregion
namespace Models.Appraisal
{
    public class SalaryDetailModel
    {
        #region #PROPERTIES

        public int EmployeeCode { get; set; }

        public double TotalSalary { get; set; }

        public double Amount { get; set; }

        #endregion
    }
}
