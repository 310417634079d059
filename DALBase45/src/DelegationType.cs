namespace DAL.Base45
{
    /// <summary>
    /// The DelegationTypeId of a delegation detail: the id of the request type the delegation
    /// covers (promotion requests are type 10).
    /// </summary>
    public enum DelegationType
    {
        Promotion = 10
    }
}
