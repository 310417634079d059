namespace Models.Recruitment
{
    public class InvitationResultDataDtoModel
    {
    }
}
