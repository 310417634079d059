/*
 * Evaluation opinion e-mail kinds, numbered 1 to 4, each with a matching withdrawal kind.
 */
namespace Models.Common
{
    public enum EmailTemplatesTypes
    {
        OpinionExpressedEvaluation = 1,
        OpinionExpressedEvaluationWithdrawal = 2,
        OpinionWasExpressedInTheEvaluation = 3,
        OpinionWasExpressedInTheEvaluationWithdrawal = 4
    }
}
