/*
 * Holds the assignment and contract-renewal privilege ids as int constants under
 * DALTATOSec.Privilege. Because they are const, each value is copied into the calling assembly at
 * compile time, so a changed value takes effect there only after those callers are rebuilt.
 */
namespace DALTATO.Integration.Exceptions
{
    /// <summary>
    /// Privilege ids (SecurityPrivilege rows) of the assignment and contract-renewal request screens.
    /// </summary>
    public static class DALTATOSec
    {
        public static class Privilege
        {
            /// <summary>
            /// Each screen takes a block of ten, running search, add, edit, save, delete and
            /// cancel. For example, assignments use 30001 to 30006 and renewals use 30011 to 30016.
            /// </summary>
            public const int AssignmentRequestSearch = 30001;
            public const int AssignmentRequestAdd = 30002;
            public const int AssignmentRequestEdit = 30003;
            public const int AssignmentRequestSave = 30004;
            public const int AssignmentRequestDelete = 30005;
            public const int AssignmentRequestCancel = 30006;
            public const int RenewContractRequestSearch = 30011;
            public const int RenewContractRequestAdd = 30012;
            public const int RenewContractRequestEdit = 30013;
            public const int RenewContractRequestSave = 30014;
            public const int RenewContractRequestDelete = 30015;
            public const int RenewContractRequestCancel = 30016;
            public const int ConfirmDocumentContract = 30020;
        }
    }
}
