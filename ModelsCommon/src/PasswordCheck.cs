namespace Models.Common
{
    /// <summary>
    /// The kinds of character a password policy asks for.
    /// </summary>
    public enum PasswordCheck
    {
        Number = 1, // value not given by the first commit
        Characters = 2, // value not given by the first commit
        Symbols = 3 // value not given by the first commit
    }
}
