using System.Collections.Generic;
using Models.Base;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// A recruitment lookup service whose records are listed whole, named in the language asked.
    /// </summary>
    public interface IRecruitmentServiceWithQuickSearch<TModel> : IRecruitmentService<TModel> where TModel : class
    {
        List<TModel> GetAll(Languages lang);
    }
}
