/*
 * Gives contact types and skill levels as LookupModel lists, without a language argument.
 */
using System.Collections.Generic;
using Models.Base;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitmentLookupRepository
    {
        List<LookupModel> GetContactTypes();

        List<LookupModel> GetSkillLevels();
    }
}
