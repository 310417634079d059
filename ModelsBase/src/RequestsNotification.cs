namespace Models.Base
{
    public static class RequestsNotification
    {
        /// <summary>
        /// The academic request types whose approved requests an employee's academic profile lists, by
        /// request type id (as the request and signature screens of the types search them).
        /// </summary>
        public enum AcademicRequestRepeater
        {
            ResearchProgress = (int)RequestType.AcademicResearchProfile,
            PublicationProgress = (int)RequestType.PublicationsRequest,
            SientifeActivityProgress = 34,
            CommitteeProgress = (int)RequestType.CommitteeRequest,
            AwardProgress = 37,
            SponserProgress = (int)RequestType.SponserRequest,
            ProfDevCommunityServiceProgress = (int)RequestType.ProfDevCommunityService,
            PGSupervisionProgress = 40,
            CoExtraCurricularActivityProgress = 39,
            StructInstCapBuildExpansionProgress = 41
        }
    }
}
