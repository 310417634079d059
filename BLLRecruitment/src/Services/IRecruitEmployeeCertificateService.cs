/*
 * Contract for an applicant's certificates: list and lookup by language, save and remove.
 * RecruitEmployeeCertificateService fills OperationResult after each Save or Remove from the unit
 * of work's commit.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeCertificateService
    {
        int OperationResult { get; }

        List<RecruitEmployeeCertificateModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeCertificateModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeCertificateModel model);

        void Remove(int code);
    }
}
