namespace DALTATOWeb.Helper
{
    /// <summary>
    /// Sizes an uploaded image is kept in; the value names the saved file ("0.Png" for XS).
    /// </summary>
    public enum ImageSize
    {
        XS = 0
    }
}
