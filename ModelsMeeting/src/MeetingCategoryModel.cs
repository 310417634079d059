/*
 * An item of MeetingModel.MeetingCategories, holding only its meeting's MeetingCode.
 */
namespace Models.Meeting
{
    public class MeetingCategoryModel
    {
        public int MeetingCode { get; set; }
    }
}
