/*
 * Fetches one EndorsementModel for a language; EndorsementService takes the repository's first.
 */
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IEndorsementService
    {
        EndorsementModel GetEndorsement(Languages lang);
    }
}
