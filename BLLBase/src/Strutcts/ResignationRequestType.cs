namespace BLL.Base.Strutcts
{
    /// <summary>
    /// MainType of a request row: a request that cancels an earlier one (0 is a new request).
    /// </summary>
    public enum ResignationRequestType
    {
        CANCEL = 1
    }
}
