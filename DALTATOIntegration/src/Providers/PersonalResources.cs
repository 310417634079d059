namespace DALTATO.Integration.Providers
{
    /// <summary>
    /// Privilege ids (SecurityPrivilege rows) of the casual-request signature screen.
    /// </summary>
    public static class PersonalResources
    {
        public const int CasualRequestSignature = 30301;
        public const int CasualRequestEdit = 30302;
    }
}
