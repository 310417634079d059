/*
 * Lists the required files as RecruitRequiredFileModel rows in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitRequiredFileRepository
    {
        List<RecruitRequiredFileModel> GetAll(Languages lang);
    }
}
