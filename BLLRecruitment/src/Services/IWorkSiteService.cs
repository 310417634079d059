/*
 * Declares no members; implementers need supply nothing beyond the type.
 */
namespace BLL.Recruitment.Services
{
    public interface IWorkSiteService
    {
    }
}
