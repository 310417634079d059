/*
 * Lists the job categories as JobCategoryModel rows in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IJobCategoryRepository
    {
        List<JobCategoryModel> GetAll(Languages lang);
    }
}
