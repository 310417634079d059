/*
 * Declares no members; JobOfferParameterService implements it while holding only its repository.
 */
namespace BLL.Recruitment.Services
{
    public interface IJobOfferParameterService
    {
    }
}
