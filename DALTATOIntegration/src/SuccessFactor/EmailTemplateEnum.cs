namespace DALTATO.Integration.SuccessFactor
{
    /// <summary>
    /// Email template codes of the penalty request steps.
    /// </summary>
    public enum EmailTemplateEnum
    {
        PenaltyPending = 142,
        PenaltyApproved = 143,
        PenaltyRefused = 144
    }
}
