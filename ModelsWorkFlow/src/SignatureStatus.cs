namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature row, as numbers the signature models compare with.
    /// </summary>
    public static class SignatureStatus
    {
        public const byte Approved = 1;
        public const byte Refused = 2;
        public const byte NeedEditing = 3; // value not given by the first commit
    }
}
