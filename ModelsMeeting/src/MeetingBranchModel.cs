/*
 * An item of MeetingModel.MeetingBranchs, holding only its meeting's MeetingCode.
 */
namespace Models.Meeting
{
    public class MeetingBranchModel
    {
        public int MeetingCode { get; set; }
    }
}
