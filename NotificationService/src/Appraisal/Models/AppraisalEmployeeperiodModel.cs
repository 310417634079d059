/*
 * Holds one employee appraisal period row: its own code plus the period and setting codes used for
 * lookups.
 */
namespace NotificationService.Appraisal.Models
{
    using global::Models.PMS;
    using global::Models.Base;
    
    public class AppraisalEmployeeperiodModel
    {
        public int AppraisalEmployeeperiodCode { get; set; }
        public int AppraisalperiodCode { get; set; }
        public int AppraisalSettingCode { get; set; }
       
    }
}
