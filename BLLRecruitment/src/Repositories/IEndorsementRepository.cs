/*
 * Reads one EndorsementModel in the requested language through its single member, GetFirst.
 */
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IEndorsementRepository
    {
        EndorsementModel GetFirst(Languages lang);
    }
}
