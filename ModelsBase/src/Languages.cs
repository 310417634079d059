namespace Models.Base
{
    /// <summary>
    /// Language of names and messages. Arabic is 1 and English is 2, as the stored language ids;
    /// the other members are spellings used by callers for the same two languages.
    /// </summary>
    public enum Languages
    {
        Arabic = 1,
        arabic = Arabic,
        Ar = Arabic,
        ar = Arabic,
        English = 2,
        english = English,
        En = English,
        enu = English,
        Foreign = English,
        bg = 3
    }
}
