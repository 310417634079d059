using Models.Base;

namespace BLL.Recruitment
{
    /// <summary>
    /// A recruitment setup service: reads a record by its key in a language and saves one,
    /// reporting the rows it changed in OperationResult.
    /// </summary>
    public interface IRecruitmentService<TModel, TK> where TModel : class
    {
        int OperationResult { get; }

        TModel GetById(TK key, Languages lang);

        void Save(TModel model);
    }
}
