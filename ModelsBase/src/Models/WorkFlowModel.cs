namespace Models
{
    /// <summary>
    /// Codes shared by the work-flow vacation calculations.
    /// </summary>
    public class WorkFlowModel
    {
        /// <summary>
        /// The vacation balances kept per employee and year, in the order of their balance columns.
        /// </summary>
        public enum VacationCollectCode
        {
            AnnualVacationCode = 1,
            PublicOffDaysCode = 2,
            HolidayVacationCode = 3,
            OthervacationsCode = 4
        }
    }
}
