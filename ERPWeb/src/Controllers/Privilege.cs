namespace ERPWeb.Controllers
{
    /// <summary>
    /// Privilege ids of the root news, terms and conditions and task category screens (from 45011).
    /// </summary>
    public enum Privilege
    {
        ViewNews = 45011,
        CreateNews = 45012,
        EditNews = 45013,
        NewsDetails = 45014,
        DeleteNew = 45015,
        ViewTermAndCondition = 45021,
        CreateAndEditTermAndCondition = 45022,
        ViewCategoryTask = 45031,
        CreateCategoryTask = 45032,
        CreateAndEditCategoryTask = 45033,
        DeleteCategoryTask = 45034
    }
}
