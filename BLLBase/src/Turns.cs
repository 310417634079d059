namespace BLL.Base
{
    /// <summary>
    /// The Turn a signature is saved with; a signature signed on a screen is saved with the first turn.
    /// </summary>
    public enum Turns
    {
        First = 1
    }
}
