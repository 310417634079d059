namespace Models.Common
{
    /// <summary>
    /// Privilege ids of menu screens and their actions.
    /// </summary>
    public enum MenuItems
    {
        NewHireRequestSignature = 4590, // value not given by the first commit
        NewHireRequestSignaturePost = 4591 // value not given by the first commit
    }
}
