namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature step as the signature lists send it; EmptyValueIndex is a step left unsigned.
    /// </summary>
    public enum SignatureStatusEnum
    {
        EmptyValueIndex = 0,
        Approved = 1,
        Refused = 2
    }
}
