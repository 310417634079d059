/*
 * Declares no members; EvaluationParameterService implements it with only its constructor.
 */
namespace BLL.Recruitment.Services
{
    public interface IEvaluationParameterService
    {
    }
}
