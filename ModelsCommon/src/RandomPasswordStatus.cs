namespace Models.Common
{
    /// <summary>
    /// Where a user stands with a random password sent by mail (SecurityUser.RandomPasswordStatus). The
    /// codes follow the status lookup: 0 none sent yet, 1 sent and not yet changed by the user (the
    /// log-in then asks for a new one), 4 sending failed.
    /// </summary>
    public enum RandomPasswordStatus : byte
    {
        None = 0,
        Success = 1,
        SuccessEmployee = 2, // value not given by the first commit
        FailedEmployee = 4,
        Failed = 5 // value not given by the first commit
    }
}
