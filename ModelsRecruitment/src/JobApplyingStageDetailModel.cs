namespace Models.Recruitment
{
    public class JobApplyingStageDetailModel
    {
        public string NotificationUrl { get; set; }
    }
}
