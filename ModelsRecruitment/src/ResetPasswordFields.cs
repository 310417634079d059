namespace Models.Recruitment
{
    /// <summary>
    /// The values an applicant reset-password mail template can show.
    /// </summary>
    public class ResetPasswordFields
    {
    }
}
