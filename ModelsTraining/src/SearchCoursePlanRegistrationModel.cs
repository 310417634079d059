using Models.Base;

namespace Models.Training
{
    public class SearchCoursePlanRegistrationModel : QuickSearchModel
    {
    }
}
