using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeCertificateRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeCertificateModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeCertificateModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeCertificateModel model);

        void Remove(int code);
    }
}
