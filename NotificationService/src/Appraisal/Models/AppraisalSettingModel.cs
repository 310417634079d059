/*
 * Holds the appraisal setting's evaluation names, year and responsible KPI user, as read for
 * building notification emails.
 */
namespace NotificationService.Appraisal.Models
{
    using global::Models.Base;

    public class AppraisalSettingModel
    {
        
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int PYear { get; set; }
        public int ResponsibleKPIUserId { get; set; }
        
       
       }
}
