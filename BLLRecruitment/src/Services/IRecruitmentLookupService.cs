/*
 * Declares two parameterless LookupModel lists: contact types and skill levels.
 */
using System.Collections.Generic;
using Models.Base;

namespace BLL.Recruitment.Services
{
    public interface IRecruitmentLookupService
    {
        List<LookupModel> GetContactTypes();

        List<LookupModel> GetSkillLevels();
    }
}
