/*
 * Lists the job types as JobTypeModel rows in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IJobTypeRepository
    {
        List<JobTypeModel> GetAll(Languages lang);
    }
}
