/*
 * Carries one attached file of an onboarding checklist entry, with its content held as a base64
 * string.
 */
namespace Models.WorkFlow
{
    public class NewHireOnboardingChecklistFileModel
    {
        public int? NewHireOnboardingChecklistFileCode { get; set; }
        public int NewHireOnboardingChecklistCode { get; set; }
        public string FileName { get; set; }
        public string Filebase64 { get; set; }


    }
}
