namespace ERPWeb.Areas
{
    /// <summary>
    /// Privilege ids of the recruitment screens checked in the action (from 42801).
    /// </summary>
    public enum RecruitmentPrivileges
    {
        SearchRecruitJobQuestion = 42801,
        AddRecruitJobQuestion = 42802,
        EditRecruitJobQuestion = 42803,
        DeleteRecruitJobQuestion = 42804,
        AddClosedQuestion = 42805,
        JobConditionSave = 42806
    }
}
