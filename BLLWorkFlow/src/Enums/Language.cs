namespace BLL.WorkFlow.Enums
{
    /// <summary>
    /// Language ids as stored (Arabic is 1).
    /// </summary>
    public enum Language
    {
        Arabic = 1
    }
}
