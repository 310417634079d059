namespace Models.Recruitment
{
    /// <summary>
    /// The kinds of question templates (QuestionTypeCode); the set-up screens name some of them
    /// twice (Closed and ClosedQuestion, ...).
    /// </summary>
    public enum QuestionTypes
    {
        Open = 1,
        Closed = 2,
        ClosedQuestion = 2,
        NumericRange = 3,
        NumRangeQuestion = 3,
        DateRange = 4,
        DateRangeQuestion = 4,
        MultiChoice = 5,
        MultiChoiceQuestion = 5,
        Rating = 6,
        Ranking = 7
    }
}
