namespace DALTATO.Integration.Providers
{
    /// <summary>
    /// Privilege ids (SecurityPrivilege rows) of the direction screen.
    /// </summary>
    public static class WorkFlowResources
    {
        public const int ListDirection = 30201;
        public const int AddDirection = 30202;
        public const int EditDirection = 30203;
        public const int SaveDirection = 30204;
        public const int DeleteDirection = 30205;
    }
}
