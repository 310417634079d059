namespace DALTATO.Utilities
{
    /// <summary>
    /// The GenderCode of a person.
    /// </summary>
    public enum Genders : byte
    {
        Male = 1,
        Female = 2
    }
}
