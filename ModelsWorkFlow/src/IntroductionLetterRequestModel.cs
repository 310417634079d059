namespace Models.WorkFlow
{
    /// <summary>
    /// The introduction letter part of a master request: the kind of letter asked for.
    /// </summary>
    public class IntroductionLetterRequestModel
    {
        public int LetterTypeCode { get; set; }
    }
}
