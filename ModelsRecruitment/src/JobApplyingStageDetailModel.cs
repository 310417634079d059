namespace Models.Recruitment
{
    public class JobApplyingStageDetailModel
    {
    }
}
