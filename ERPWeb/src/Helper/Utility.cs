namespace ERPWeb.Helper
{
    /// <summary>
    /// Site helpers that the signature screens name by the alias Utility.
    /// </summary>
    public static class Utility
    {
    }
}
