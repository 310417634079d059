/*
 * Holds the meeting area's relative route constants. Each one is either a bare controller segment
 * or that segment plus "/" and an action name, such as "Member/GetAllMeetingSecretaries".
 */
namespace ERPWeb.Areas.Meeting
{
    public static class ApiEndPoints
    {

        public const string TopicSearch = "Topic" + "/TopicSearch";
        public const string Topic = "Topic";

        public const string Type = "Type";
        public const string TypeSearch = "Type" + "/TypeSearch";

        public const string Place = "Place";
        public const string PlaceSearch = "Place" + "/PlaceSearch";

        public const string gMember = "Member";
        public const string MemberSearch = "Member" + "/MemberSearch";

        public const string MemberCategory = "MemberCategory";
        public const string MemberCategorySearch = "MemberCategory" + "/MemberCategorySearch";

        public const string Branch = "Branch";
        public const string BranchSearch = Branch + "/MeetingBranchSearch";

        public const string Meeting = "Meeting";
        public const string MeetingSearch = Meeting + "/MeetingSearch";

        public const string MemberType = "MemberType";
        public const string MemberTypeSearch = MemberType + "/MemberTypeSearch";


        /// <summary>
        /// These four are built from the segment constants, so editing gMember, Meeting or Topic
        /// moves them too. The Topic, Type, Place, Member and MemberCategory search paths above
        /// repeat their segment as a literal and would not follow such an edit.
        /// </summary>
        public const string GetAllMeetingSecretaries = gMember + "/GetAllMeetingSecretaries";
        public const string GetNextMeetingNo = Meeting + "/GetNextMeetingNo";
        public const string GetTopicByMeetingCode = Topic + "/GetTopicByMeetingCode";
        public const string GetMeetingMemberByMeetingCode = gMember + "/GetMeetingMemberByMeetingCode";




    }
}
