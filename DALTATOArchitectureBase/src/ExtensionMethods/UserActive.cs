namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// The Active flag of an employee or user (active rows hold 1).
    /// </summary>
    public enum UserActive : byte
    {
        NonActive = 0 // value not given by the first commit
    }
}
