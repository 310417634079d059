namespace Models.AdminComm
{
    /// <summary>
    /// The state a reply leaves its correspondence in (ReplyStatusCode), as the correspondence flow
    /// screen hands it back to the page to choose the report it generates.
    /// </summary>
    public enum TransactionStatusCode
    {
        Open = 1, // value not given by the first commit
        Revert = 2, // value not given by the first commit
        Finished = 3 // value not given by the first commit
    }
}
