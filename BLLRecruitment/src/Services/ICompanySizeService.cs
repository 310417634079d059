/*
 * Lists company sizes for a language through GetAllDetial; CompanySizeService delegates this to
 * repository GetAll.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface ICompanySizeService
    {
        List<CompanySizeModel> GetAllDetial(Languages lang);
    }
}
