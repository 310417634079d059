namespace DALTATO.Integration.WorkFlow.Interface
{
    /// <summary>
    /// MainType of a request: 0 is the request as created, not a change of another.
    /// </summary>
    public static class ChangeRequestType
    {
        public const byte Create = 0;
    }
}
