namespace ERPWeb.Services
{
    /// <summary>
    /// Privilege ids of the finger area project screens (the project's units have 13128 to 13130).
    /// </summary>
    public static class SecurityPrivilegeConstant
    {
        public const int FingerAreaProjectRead = 13131;
        public const int FingerAreaProjectAdd = 13132;
        public const int FingerAreaProjectEdit = 13133;
        public const int FingerAreaProjectDelete = 13134;
        public const int FingerAreaProjectVFinger = 13135;
        public const int FingerAreaProjectUploadFile = 13136;
        public const int FingerAreaProjectUnitUploadFile = 13137;
        public const int FingerAreaPointMonitoringRead = 13138;
    }
}
