/*
 * Lists the job offer parameter groups as JobOfferParameterGroupModel rows in the requested
 * language, with no other filter.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IJobOfferParameterGroupRepository
    {
        List<JobOfferParameterGroupModel> GetAll(Languages lang);
    }
}
