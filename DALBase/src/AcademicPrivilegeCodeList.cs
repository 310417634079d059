namespace DAL.Base
{
    /// <summary>
    /// Privilege ids of the academic request screens and reports (from 9001).
    /// </summary>
    public enum AcademicPrivilegeCodeList
    {
        ACDStudnetRequestReader = 9001,
        ACDRewardRequestReader = 9002,
        ACDRenewalRequestReader = 9003,
        ACDAccessoriesAddRequestReport = 9004,
        ACDPromotionsRequestReader = 9005,
        ACDReadmitRequestReader = 9006,
        ACDBilingualRequestReader = 9007,
        ACDExamsRequestReader = 9008,
        ACDRequestWPrivilege = 9009
    }
}
