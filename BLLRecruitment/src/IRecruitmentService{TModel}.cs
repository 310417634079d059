namespace BLL.Recruitment
{
    /// <summary>
    /// A recruitment service over one model type.
    /// </summary>
    public interface IRecruitmentService<TModel> where TModel : class
    {
    }
}
