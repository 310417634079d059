/*
 * Inherits QuickSearchModel and adds no members of its own.
 */
using Models.Base;

namespace Models.Training
{
    public class SearchCoursePlanModel : QuickSearchModel
    {
    }
}
