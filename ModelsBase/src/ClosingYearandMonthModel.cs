namespace Models.Base
{
    /// <summary>
    /// The payroll year and month that is open for transactions.
    /// </summary>
    public class ClosingYearandMonthModel
    {
        public int ClosingYear { get; set; }

        public short ClosingMonth { get; set; }
    }
}
