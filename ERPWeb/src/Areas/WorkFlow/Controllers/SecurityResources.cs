namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the finger-print request signature screens (from 41481).
    /// </summary>
    public static class SecurityResources
    {
        public static class Security_Privilege
        {
            public const int FingerPrintRequestSignature_Read = 41481;
            public const int FingerPrintRequestSignature_Modify = 41482;
            public const int FingerPrintRequestSignature_Execute = 41483;
        }
    }
}
