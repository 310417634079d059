namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check PrivilegeIds (from 41231). The file is named apart
    /// from PrivilegeIDs.cs, whose name differs from this type's only in letter case.
    /// </summary>
    public static class PrivilegeIds
    {
        public const int JobRequestSignature = 41231;
        public const int ApproveRequest = 41232;
        public const int RefuseRequest = 41233;
        public const int TrainingCourseRequest = 41234;
        public const int SaveTrainingCourseRequest = 41235;
        public const int AddNewTrainingCourseRequest = 41236;
        public const int EditTrainingCourseRequest = 41237;
        public const int DeleteTrainingCourseRequest = 41238;
        public const int CancelRequest = 41239;
        public const int TrainingCourseRequestSignature = 41240;
        public const int AddNewTrainingCourseRequestSignature = 41241;
        public const int EditTrainingCourseRequestSignature = 41242;
    }
}
