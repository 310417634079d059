namespace Models.Base
{
    /// <summary>
    /// How the text of a drop-down item is built (name only, code and name, ...).
    /// </summary>
    public enum DropDownTextKinds
    {
        WithCode = 1,
        CodeAndName = 2,
        Code = 3,
        NameOnly = 4,
        English = 5,
        WithCodeFully = 6,
        NameWithCode = 7,
        WithCodes = 8,
        SecondLevel = 9,
        FullName = 10,
        ArabicEnglishName = 11,
        EmployeeName = 12,
        Desc = 13,
        Title = 14,
        WithoutCode = 15,
        FullDescription = 16,
        ChooseOne = 17,
        ArabicName = 18,
        EnName = 19,
        DropDownlist = 20,
        Normal = 21,
        LevelCode = 22
    }
}
