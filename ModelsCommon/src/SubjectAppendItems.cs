namespace Models.Common
{
    /// <summary>
    /// What an email template appends to its subject (EmailTemplate.SubjectAppendCode): 1 the
    /// employee's (or user's) Arabic name, 2 the English name, 3 and 4 the Arabic and English name of
    /// the request's type. Each screen uses its own spelling of these codes.
    /// </summary>
    public enum SubjectAppendItems
    {
        Arabic = 1,
        ArabicEmployee = Arabic,
        ArabicName = Arabic,
        Arabic_Name = Arabic,
        EmpArabicName = Arabic,
        EmpArabicNameAppended = Arabic,
        EmployeeArabicName = Arabic,
        EmployeeNameAr = Arabic,
        EmployeeNameArabic = Arabic,
        EmployeeName_Ar = Arabic,
        Employee_Name_Arabic = Arabic,
        LoggedUserNameAr = Arabic,
        NameAr = Arabic,
        NameArabic = Arabic,
        ReceiverName = Arabic,
        ReceiverUserArName = Arabic,
        RequestorNameAr = Arabic,
        StudentNameAppend = Arabic,
        ToUserArabicName = Arabic,
        UserName = Arabic,
        UserNameAr = Arabic,
        fullNameAr = Arabic,
        subjectAppendItemEmployeeNameAr = Arabic,
        EmpEnglishName = 2,
        EmpEnglishNameAppended = EmpEnglishName,
        EmployeeEnglishName = EmpEnglishName,
        EmployeeName = EmpEnglishName,
        EmployeeNameEn = EmpEnglishName,
        EmployeeNameEnglish = 5, // value not given by the first commit
        EmployeeName_En = EmpEnglishName,
        Employee_Name_English = EmpEnglishName,
        English = EmpEnglishName,
        EnglishEmployee = EmpEnglishName,
        EnglishName = EmpEnglishName,
        English_Name = EmpEnglishName,
        LoggedUserNameEn = EmpEnglishName,
        NameEn = EmpEnglishName,
        NameEnglish = EmpEnglishName,
        ReceiverUserEnName = EmpEnglishName,
        RequestorName = EmpEnglishName,
        StudentCodeAppend = EmpEnglishName,
        ToUserEnglishName = EmpEnglishName,
        UserNameEn = EmpEnglishName,
        fullNameEn = EmpEnglishName,
        subjectAppendItemEmployeeNameEn = EmpEnglishName,
        PermissionTypeNameAr = 3,
        RequestTypeArabicName = PermissionTypeNameAr,
        VacationTypeNameAr = PermissionTypeNameAr,
        PermissionTypeNameEn = 4,
        RequestTypeEnglishName = PermissionTypeNameEn,
        VacationTypeNameEn = PermissionTypeNameEn
    }
}
