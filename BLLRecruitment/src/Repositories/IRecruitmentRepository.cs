namespace BLL.Recruitment.Repositories
{
    /// <summary>
    /// A recruitment repository over one model type.
    /// </summary>
    public interface IRecruitmentRepository<TModel> where TModel : class
    {
    }
}
