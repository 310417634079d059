namespace Models.Base.Resources
{
    /// <summary>
    /// Privilege ids of the hire-candidate signature and reimbursement request screens, as
    /// constants so they can be used in attribute arguments.
    /// </summary>
    public static class SecPrivilegeRes
    {
        public const int HireCandidateRequestSignature = 8001;
        public const int HireCandidateRequestSignature_Preview = 8002;
        public const int HireCandidateRequestSignature_Process = 8003;
        public const int ReimbursementRequest = 8004;
        public const int ReimbursementRequest_Add = 8005;
        public const int ReimbursementRequest_Edit = 8006;
        public const int ReimbursementRequest_Delete = 8007;
    }
}
