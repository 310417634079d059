namespace ERPWeb.Security
{
    /// <summary>
    /// Privilege ids of the meeting set-up screens. Each screen holds a block of ids in the
    /// meeting module's range: screen, view, edit, delete, save (as the place, member, branch
    /// and meeting screens use them).
    /// </summary>
    public static class DALTATOSecurityPrivileges
    {
        public const int MeetingType = 17007;
        public const int MeetingTypeView = 17008;
        public const int MeetingTypeEdit = 17009;
        public const int MeetingTypeDelete = 17010;
        public const int MeetingTypeSave = 17011;

        public const int MeetingMemberType = 17013;
        public const int MeetingMemberTypeView = 17014;
        public const int MeetingMemberTypeEdit = 17015;
        public const int MeetingMemberTypeDelete = 17016;
        public const int MeetingMemberTypeSave = 17017;

        public const int MeetingMemberCategory = 17031;
        public const int MeetingMemberCategoryView = 17032;
        public const int MeetingMemberCategoryEdit = 17033;
        public const int MeetingMemberCategoryDelete = 17034;
        public const int MeetingMemberCategorySave = 17035;

        public const int MeetingTopic = 17049;
        public const int MeetingTopicView = 17050;
        public const int MeetingTopicEdit = 17051;
        public const int MeetingTopicDelete = 17052;
        public const int MeetingTopicSave = 17053;
    }
}
