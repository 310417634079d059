namespace Models.DALTATOWebClients
{
    /// <summary>
    /// The REST back ends a client may reach. Each value is an ApiId of the client's API list in the
    /// client database (table ClientAPIs), whose row holds the base address for that key.
    /// </summary>
    public enum ClientApi
    {
        ERP = 1,
        ERPApi = 2,
        Attend = 3,
        Recruitment = 4,
        PMS = 5,
        PersonalApi = 6,
        Personal = 7,
        WorkFlow = 8,
        Training = 9,
        Budget = 10,
        AppraisalService = 11,
        Company = 12,
        SAL = 13,
        Personal_API = 14,
        ErpArchive = 15,
        Workflow = 16,
        ERP_RecruitmentWfWebApi = 17,
        BasicData = 18,
        ERPWebServiceApiEP = 19,
        ApiGateway = 20,
        OTAApi = 21,
        Human_Resourses = 22,
        HRWorkFlow = 23,
        ApiPersonal = 24,
        ERPWeb = 25,
        PersonalHubApi = 26,
        AdminComm = 27,
        SettingApi = 28,
        WebSite = 29,
        WFWebApi = 30,
        StaffApp = 31,
        WebApiV1 = 32,
        DALTATOWfAPIBaseUrl = 33,
        MainApi = 34,
        WorkFlowApi = 35,
        ACM = 36,
        Integration = 37,
        WebApi = 38,
        ApiWorkFlow = 39,
        Inventory = 40,
        WebtimeAppAttendance = 41,
        WebAppAttendance = 42,
        Payroll = 43,
        PersonalAPI = 44,
        JobOffer = 45
    }
}
