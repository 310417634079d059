/*
 * Values run from 1 to 7; Refused is 6 here but 2 in ApprovedTypes.
 */
namespace Models.WorkFlow
{
    public enum Approved
    {
        Approved = 1,
        InverseOpinion = 2,
        No = 3,
        None = 4,
        Pending = 5,
        Refused = 6,
        Yes = 7
    }
}
