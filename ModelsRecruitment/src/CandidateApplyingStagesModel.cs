/*
 * Declares a class with no members of its own for candidate applying stages.
 */
namespace Models.Recruitment
{
    public class CandidateApplyingStagesModel
    {
    }
}
