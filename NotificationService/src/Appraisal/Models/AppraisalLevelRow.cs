namespace NotificationService.Appraisal.Models
{
    /// <summary>
    /// A performance level of a curve: the result range it covers and the incentive it gives.
    /// </summary>
    public class AppraisalLevelRow
    {
        public int AppraisallevelCode { get; set; }
        public double MinValuePercentage { get; set; }
        public double MaxValuePercentage { get; set; }
        public double? IncentivePercentageForSalary { get; set; }
    }
}
