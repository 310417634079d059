namespace BLL.Recruitment
{
    /// <summary>
    /// Saves the changes the recruitment repositories made, returning the number of rows written.
    /// </summary>
    public interface IRecruitmentUoW
    {
        int Commit();
    }
}
