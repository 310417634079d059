/*
 * Search criteria for the CV bank; adds no members to QuickSearchModel.
 */
using Models.Base;

namespace Models.Recruitment
{
    public class CVBankSearchModel : QuickSearchModel
    {
    }
}
