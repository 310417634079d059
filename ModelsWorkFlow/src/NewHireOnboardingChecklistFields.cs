namespace Models.WorkFlow
{
    /// <summary>
    /// The values a new hire onboarding checklist mail template can show.
    /// </summary>
    public class NewHireOnboardingChecklistFields
    {
    }
}
