/*
 * Lists the hiring rejections as RejectHiringModel rows in the requested language.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRejectHiringRepository
    {
        List<RejectHiringModel> GetAll(Languages lang);
    }
}
