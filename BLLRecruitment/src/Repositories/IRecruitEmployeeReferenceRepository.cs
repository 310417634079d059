using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeReferenceRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeReferenceModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeReferenceModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeReferenceModel model);

        void Remove(int code);
    }
}
