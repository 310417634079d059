/*
 * Wraps one interview stage detail as the result of an invitation.
 */
namespace Models.Recruitment
{
    public class InvitationResultDataDtoModel
    {
        public JobApplyingStageDetailModel JobApplyingStageDetailDto { get; set; }
    }
}
