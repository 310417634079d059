namespace DALTATO.Integration.Extensions
{
    /// <summary>
    /// Whether a journal line of an account needs a cost centre.
    /// </summary>
    public enum CostCenterStatus
    {
        NotRequired = 1,
        Optional = 2,
        Required = 3
    }
}
