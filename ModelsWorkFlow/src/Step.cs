namespace Models.WorkFlow
{
    /// <summary>
    /// A work flow step; the signature screens name it by the alias step.
    /// </summary>
    public class Step
    {
    }
}
