namespace ERPWeb.Areas.Attendance
{
    /// <summary>
    /// The api endpoints.
    /// </summary>
    public static class ApiEndPoints
    {
        #region Holidays map

        /// <summary>
        /// The holidays map 
        /// </summary>
        public const string HolidaysMap = "HolidaysMap";

        /// <summary>
        /// Gets the holidays map search.
        /// </summary>
        public const string GetHolidaysMapSearch = "HolidaysMap/GetHolidaysMapSearch";

        /// <summary>
        /// The add holidays map list
        /// </summary>
        public const string AddHolidaysMapList = "HolidaysMap/AddHolidaysMapList";

        #endregion

        #region Policy 

        /// <summary>
        /// The api end point policy come early
        /// </summary>
        public const string PolicyComeEarly = "PolicyComeEarly";

        /// <summary>
        /// The api end point policy come late
        /// </summary>
        public const string PolicyComeLate = "PolicyComeLate";

        /// <summary>
        /// The api end point policy working out work time
        /// </summary>
        public const string PolicyWorkingOutWorkTime = "PolicyWorkingOutWorkTime";

        /// <summary>
        /// The api end point policy Leave Early
        /// </summary>
        public const string PolicyLeaveEarly = "PolicyLeaveEarly";

        /// <summary>
        /// The api end point policy over time
        /// </summary>
        public const string PolicyOverTime = "PolicyOverTime";

        /// <summary>
        /// The api end point group policy
        /// </summary>
        public const string GroupPolicy = "GroupPolicy";

        #endregion

        /// <summary>
        /// The api end point shift type.
        /// </summary>
        public const string ShiftType = "ShiftType";

        /// <summary>
        /// The Static List.
        /// </summary>
        public const string StaticLists = "StaticLists/GetShiftTimeTypes";

        /// <summary>
        /// The policy list.
        /// </summary>
        public const string PolicyByType = "CommonList/GetPolicyByType";

        /// <summary>
        /// The api end point machine.
        /// </summary>
        public const string Machine = "Machine";

        /// <summary>
        /// The api end point wifi network.
        /// </summary>
        public const string WifiNetwork = "WifiNetwork";

        /// <summary>
        /// The Get Wifi Network Search.
        /// </summary>
        public const string GetWifiNetworkSearch = "WifiNetwork/GetWifiNetworkSearch";

        /// <summary>
        /// The Finger Area Projects Controller.
        /// </summary>
        public const string FingerAreaProjects = "FingerAreaProject";

        #region Finger Area Project

        /// <summary>
        /// The Get Finger Area Projects Search.
        /// </summary>
        public const string GetFingerAreaProjectsSearch = "FingerAreaProject/GetFingerAreaProjectSearch";

        /// <summary>
        /// The Get All Finger Area Projects By Finger Area Code.
        /// </summary>
        public const string GetAllFingerAreaProjectsByFingerAreaCode = "FingerAreaProject/GetAllFingerAreaProjectsByFingerAreaCode";        
        /// <summary>
        /// The project file.
        /// </summary>
        public const string UploadProjectFile = "FingerAreaProject/UploadProjectFile";
        /// <summary>
        /// The project unit file.
        /// </summary>
        public const string UploadProjectUnitFile = "FingerAreaProject/UploadProjectUnitFile";

        #endregion
    }
}
