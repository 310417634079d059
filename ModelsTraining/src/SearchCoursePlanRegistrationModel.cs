/*
 * Adds a text country code and a non-nullable employee code to QuickSearchModel.
 */
using Models.Base;

namespace Models.Training
{
    public class SearchCoursePlanRegistrationModel : QuickSearchModel
    {
        public string CountryCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
