/*
 * Holds the ConfigKey texts as constants, so screens look up configuration rows by one shared name
 * instead of repeating the text. Each constant's value is the same text as its name, and a lookup
 * compares this value with the stored key, so changing a value would stop it finding its row.
 */
namespace DALTATO.Utilities
{
    /// <summary>
    /// Keys of the ConfigParameter rows (ConfigKey) that screens read through GetConfigParameter.
    /// </summary>
    public static class SystemParameterNames
    {
        public const string AddOrganizationStructureFrom = "AddOrganizationStructureFrom";
        public const string IntegrateWFWithRecruitment = "IntegrateWFWithRecruitment";
        public const string WFDeleteSignatureAndAddInRequestModified = "WFDeleteSignatureAndAddInRequestModified";
        public const string WFGetNextEmployeeCodeFromEmployee = "WFGetNextEmployeeCodeFromEmployee";
        public const string WFNewHireAdministrativeDataRequired = "WFNewHireAdministrativeDataRequired";
        public const string WFNewHireArmyDataRequired = "WFNewHireArmyDataRequired";
        public const string WFNewHireContractDataRequired = "WFNewHireContractDataRequired";
        public const string WFNewHireDisplayDocumentsTab = "WFNewHireDisplayDocumentsTab";
        public const string WFNewHireDisplayIDDetailsTab = "WFNewHireDisplayIDDetailsTab";
        public const string WFNewHireDisplayMilitaryInfoTab = "WFNewHireDisplayMilitaryInfoTab";
        public const string WFNewHireDisplayPassportDetailsTab = "WFNewHireDisplayPassportDetailsTab";
        public const string WFNewHireDisplayWorkHeelInfoTab = "WFNewHireDisplayWorkHeelInfoTab";
        public const string WFNewHireIDDataRequired = "WFNewHireIDDataRequired";
        public const string WFNewHireInsuranceDataRequired = "WFNewHireInsuranceDataRequired";
        public const string WFNewHirePassportDataRequired = "WFNewHirePassportDataRequired";
        /// <summary>
        /// The row's value selects one of the DocumentPrintingReports forms to print.
        /// </summary>
        public const string WFNewHirePrintReportForm = "WFNewHirePrintReportForm";
        public const string WFNewHireWorkHeelDataRequired = "WFNewHireWorkHeelDataRequired";
        public const string WFStartPeriodTransaction = "WFStartPeriodTransaction";
        public const string WFTrackAdministrativeStructureRequest = "WFTrackAdministrativeStructureRequest";
        /// <summary>
        /// The value keeps its underscore, and the next key keeps its "Wf" casing, because each
        /// constant's value is the key text a lookup compares against.
        /// </summary>
        public const string WF_NewHireDisplayInsuranceInfo = "WF_NewHireDisplayInsuranceInfo";
        public const string WfNewHireCanViewLocalAmount = "WfNewHireCanViewLocalAmount";
    }
}
