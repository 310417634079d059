namespace Models.NotificationService
{
    /// <summary>
    /// The in-application notification types the notification service raises (the codes of the mail
    /// templates of the same events).
    /// </summary>
    public enum NotificationTypesEnum
    {
        ExpiredProbation = 68,
        ContractRenewal = 69,
        IdPersonal = 70,
        Military = 71,
        HealthCard = 72,
        DrivingLicense = 73,
        MedicalInsurance = 74,
        RescueCertificate = 75,
        SkillTestCertificate = 76,
        MarineCertificate = 77,
        EmployeeCriminalInvestigation = 78,
        WorkPermission = 79,
        Residence = 80,
        Retirement = 81,
        MissingSignIn = 595,
        MissingSignOut = 596,
        ComeLate = 597,
        LeaveEarly = 598,
        PermmissionExceed = 599,
        VacationBalance = 600,
        DepartmentalChange = 601,
        AnniversaryHiringEmployee = 602,
        BirthDay = 603,
        Resignations = 604,
        NewHire = 606,
        PaySlip = 607,
        GeneralNotification = 608
    }
}
