namespace Models.AdminComm
{
    /// <summary>
    /// Where a correspondence screen was opened from (the transSource the feature actions take):
    /// SendInstead opens it with the full privileges, any other source with the view privileges.
    /// </summary>
    public enum TransactionSourceEnum
    {
        SendInstead = 1 // value not given by the first commit
    }
}
