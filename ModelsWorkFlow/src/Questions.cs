namespace Models.WorkFlow
{
    /// <summary>
    /// Work flow questions; the signature screens name them by the alias Questions.
    /// </summary>
    public class Questions
    {
    }
}
