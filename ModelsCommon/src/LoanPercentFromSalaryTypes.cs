/*
 * Two loan percentage bases: ContractRemainingMonths (1) and MonthGross (2).
 */
namespace Models.Common
{
    public enum LoanPercentFromSalaryTypes
    {
        ContractRemainingMonths = 1,
        MonthGross = 2
    }
}
