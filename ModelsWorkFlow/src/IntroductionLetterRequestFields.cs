namespace Models.WorkFlow
{
    /// <summary>
    /// The values an introduction letter request mail template can show.
    /// </summary>
    public class IntroductionLetterRequestFields
    {
    }
}
