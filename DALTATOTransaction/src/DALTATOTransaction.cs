namespace DALTATOTransaction
{
    /// <summary>
    /// The framework's transaction type, which the applicant CV controllers name through a using
    /// alias; they run their work in System.Transactions.TransactionScope and call none of its
    /// members.
    /// </summary>
    public class DALTATOTransaction
    {
    }
}
