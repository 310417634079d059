/*
 * Lists the visa statuses as VisaStatusModel rows in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IVisaStatusRepository
    {
        List<VisaStatusModel> GetAll(Languages lang);
    }
}
