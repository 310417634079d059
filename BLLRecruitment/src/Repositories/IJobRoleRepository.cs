/*
 * Lists the job roles as JobRoleModel rows in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IJobRoleRepository
    {
        List<JobRoleModel> GetAll(Languages lang);
    }
}
