namespace DALTATO.WebHelper.LogResult
{
    /// <summary>
    /// Whether a question template's right answer earns its grade (positive) or not.
    /// </summary>
    public enum QuestionKinds
    {
        Postive = 1,
        Negative = 2
    }
}
