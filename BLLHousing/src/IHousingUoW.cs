namespace BLL.Housing
{
    /// <summary>
    /// Saves the changes the housing repositories made, together; returns the rows written.
    /// </summary>
    public interface IHousingUoW
    {
        int Commit();
    }
}
