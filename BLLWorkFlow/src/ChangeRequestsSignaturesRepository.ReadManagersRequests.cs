/*
 * Reads workflow request signature rows and turns them into ChangeRequestsSignaturesModel items,
 * one request type at a time. GetRequestSignaturesByRequestType picks a reader for the given type
 * code. Each reader shown here starts from GetMasterRequestSignaturesByUser with the same search
 * filters plus its own fixed type code. It then projects each signature, with its master request,
 * employee, signing user and track, into the model, and fills a nested model with the fields of
 * that request type. Display names follow the shared LanguageId: 1 selects the Arabic columns, any
 * other value the English ones.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using DAL.WorkFlow;


namespace BLL.WorkFlow
{
    /// <summary>
    /// تغيير دافعة الطلبات
    /// </summary>
    public partial class ChangeRequestsSignaturesRepository : BLL.Base.BaseRepository
    {
        #region الطلبات التي يستقبلها المدراء
        /// <summary>
        /// Dispatches on srchRequestTypeCode, compared against the values of Requests.RequestTypes.
        /// The remaining filters are passed on unchanged, nulls included, so how a missing turn,
        /// user, employee, department or general type narrows the rows is decided by the reader
        /// that receives it. Only the default branch also receives the type code itself, because
        /// each named case calls a reader for a single type.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetRequestSignaturesByRequestType(int srchRequestTypeCode, int? srchTurn, int? srchUserCode , int? srchEmployeeCode , string srchDepartmentCode , int? srchGeneralTypeCode)
        {
            var query = new List<Models.WorkFlow.ChangeRequestsSignaturesModel>();

            switch (srchRequestTypeCode)
            {
                // Each case maps one enum value to its reader, and every reader with the full
                // filter set takes the five filters in the same order: turn, user, employee,
                // department, general type.
                case (int)Requests.RequestTypes.PERMISSION:
                    query = GetPermissionRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.OVERTIME:
                    query = GetOvertimeRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.AIRTICKET:
                    query = GetAirticketRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.NEWHIRE:
                    query = GetNewHireRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.FINGERPRINT:
                    query = GetFingerprintRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.RESIGNATION:
                    query = GetResignationRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                // CASUAL passes only the turn and the user code, so the employee, department and
                // general type filters have no effect for this type.
                case (int)Requests.RequestTypes.CASUAL:
                    query = GetCasualRequestSignatures(srchTurn, srchUserCode);
                    break;
                case (int)Requests.RequestTypes.LOAN:
                    query = GetLoanRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.PROMOTION:
                    query = GetPromotionRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.VACATION:
                    query = GetVacationRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.PENALTY:
                    query = GetPenaltyRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                // NEWEMPLOYEE, like CASUAL, passes only the turn and the user code, so the other
                // three filters are dropped for this type.
                case (int)Requests.RequestTypes.NEWEMPLOYEE:
                    query = GetNewEmployeesRequestSignatures(srchTurn, srchUserCode);
                    break;
                case (int)Requests.RequestTypes.DISCLAIMER:
                    query = GetDisclaimerRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.CHANGEDAYOFF:
                    query = GetChangeDayoffRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.FINALAPPROVALFOROVERTIME:
                    query = GetFinalApprovalForOvertimeRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.COMPENSATIONFORADAYOFF:
                    query = GetCompensationRequestForADayOfRestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.FINALAPPROVALFORCOMPENSATIONFORADAYOFF:
                    query = GetFinalApprovalForCompensationRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.BONUSE:
                    query = GetBonuseRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.VEHICLE:
                    query = GetVehicleRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.GENERAL:
                    query = GetGeneralRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.NEWJOB:
                    query = GetNewJobRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.MONTHLYEFFECTS:
                    query = GetMonthlyEffectsRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.Residence:
                    query = GetResidenceRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.FINANCIALPAYMENT:
                    query = GetFinancialPaymentRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                case (int)Requests.RequestTypes.FINANCIALPAYMENTHR:
                    query = GetFinancialPaymentHrRequestSignatures(srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
                // Any code without a case of its own goes to the master-request reader, which
                // receives srchRequestTypeCode because it is not fixed to one type.
                default:
                    query = GetMasterRequestRequestSignatures(srchTurn, srchUserCode, srchRequestTypeCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
                    break;
            }
            // Returns the chosen reader's list as it is, with no further filtering or ordering
            // here.
            return query;
        }

        #region دفعة مالية - الموارد البشرية
        /// <summary>
        /// Reads the signatures of FINANCIALPAYMENTHR requests. Unlike most readers here, it does
        /// not fill EmployeeCode or EmployeeName. The nested model carries the hierarchy code and a
        /// cost center name taken from the request's detail rows.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetFinancialPaymentHrRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The chain stays a query until ToList. The filters, the navigation reads and the
            // language choice therefore run together in the database.
            var query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.FINANCIALPAYMENTHR, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_FinancialPaymentHrRequest).Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                FinancialPaymentHrRequest = new Models.WorkFlow.FinancialPaymentHrRequestForChangeSignaturesModel()
                {
                    HirarchyCode = p.WF_MasterRequests.WF_FinancialPaymentHrRequest.HirarchyCode,
                    CostCenterName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_FinancialPaymentHrRequest.WF_FinancialPaymentHrRequestDetails.FirstOrDefault().WF_CostCenter.Arabic_Name : p.WF_MasterRequests.WF_FinancialPaymentHrRequest.WF_FinancialPaymentHrRequestDetails.FirstOrDefault().WF_CostCenter.Name,
                },
                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.FINANCIALPAYMENTHR,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // ToList runs the query at this point; until then nothing is read from the database.
            return query.ToList();
        }
        #endregion

        #region دفعة مالية
        /// <summary>
        /// Reads the signatures of FINANCIALPAYMENT requests. The nested model holds the payment
        /// type code and name, the invoice number and amount, and the cost center code and name,
        /// with names chosen by LanguageId.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetFinancialPaymentRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Declared as IQueryable of WF_MasterRequestsSignature, so the projection below is
            // still composed onto the database query rather than run in memory.
            IQueryable<WF_MasterRequestsSignature> query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.FINANCIALPAYMENT, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_FinancialPaymentRequest).AsQueryable();
            query.ToList();

            // Unlike the HR variant, this projection fills EmployeeCode and EmployeeName. It also
            // reads the cost center straight from the payment request rather than from detail
            // rows.
            var data = query.Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                FinancialPaymentRequest = new Models.WorkFlow.FinancialPaymentRequestModel()
                {
                    FinancialPaymentTypeCode = p.WF_MasterRequests.WF_FinancialPaymentRequest.FinancialPaymentTypeCode,
                    FinancialPaymentTypeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_FinancialPaymentRequest.WF_FinancialPaymentType.Arabic_Name : p.WF_MasterRequests.WF_FinancialPaymentRequest.WF_FinancialPaymentType.Name,
                    InvoiceNumber = p.WF_MasterRequests.WF_FinancialPaymentRequest.InvoiceNumber,
                    InvoiceAmount = p.WF_MasterRequests.WF_FinancialPaymentRequest.InvoiceAmount,
                    CostCenterCode = p.WF_MasterRequests.WF_FinancialPaymentRequest.CostCenterCode,
                    CostCenterName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_FinancialPaymentRequest.WF_CostCenter.Arabic_Name : p.WF_MasterRequests.WF_FinancialPaymentRequest.WF_CostCenter.Name,
                },
                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.FINANCIALPAYMENT,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // data.ToList runs the projection as a database query and returns the resulting list.
            return data.ToList();
        }
        #endregion

        #region الاقامات
        /// <summary>
        /// Reads the signatures of Residence requests. Only the residence type name comes from the
        /// residence request, resolved through WF_ResidenceTypes in Arabic when LanguageId is 1.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetResidenceRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            var query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.Residence, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_ResidenceRequest).Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                ResidenceRequest = new Models.WorkFlow.ResidenceRequestModel()
                {
                    ResidenceTypeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_ResidenceRequest.WF_ResidenceTypes.Arabic_Name : p.WF_MasterRequests.WF_ResidenceRequest.WF_ResidenceTypes.Name
                },
                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.Residence,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // ToList runs the query and returns the projected list.
            return query.ToList();
        }
        #endregion

        #region الاثار الشهرية
        /// <summary>
        /// Reads the signatures of MONTHLYEFFECTS requests. The nested model carries the band code,
        /// amount, fixed flag, year and period of the monthly effect, along with how it is
        /// calculated.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetMonthlyEffectsRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            var query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.MONTHLYEFFECTS, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_MonthlyEffectsRequest).Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                MonthlyEffectsRequest = new Models.WorkFlow.MonthlyEffectsRequestModel()
                {
                    CalculatedByCode = p.WF_MasterRequests.WF_MonthlyEffectsRequest.CalculatedByCode,
                    CalculatedByName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_MonthlyEffectsRequest.WF_FactorType.Arabic_Name : p.WF_MasterRequests.WF_MonthlyEffectsRequest.WF_FactorType.Name,
                    BandCode = p.WF_MasterRequests.WF_MonthlyEffectsRequest.BandCode,
                    Amount = p.WF_MasterRequests.WF_MonthlyEffectsRequest.Amount,
                    IsFixed = p.WF_MasterRequests.WF_MonthlyEffectsRequest.IsFixed,
                    PYear = p.WF_MasterRequests.WF_MonthlyEffectsRequest.PYEAR,
                    Period = p.WF_MasterRequests.WF_MonthlyEffectsRequest.Period
                },


                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.MONTHLYEFFECTS,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // ToList runs the query and returns the projected list.
            return query.ToList();
        }
        #endregion

        #region تغيير وظيفة 
        /// <summary>
        /// Reads the signatures of NEWJOB requests. As in the HR payment reader, EmployeeCode and
        /// EmployeeName are not set here.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetNewJobRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            var query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.NEWJOB, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_NewJobRequest).Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                NewJobRequest = new Models.WorkFlow.NewJobRequestModel()
                {
                    JobName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_NewJobRequest.Arabic_Name : p.WF_MasterRequests.WF_NewJobRequest.Name,

                },
                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.NEWJOB,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // ToList runs the query and returns the projected list.
            return query.ToList();
        }
        #endregion

        #region الطلبات العامة
        /// <summary>
        /// Reads the signatures of GENERAL requests. The nested model carries only the name of the
        /// general request type, resolved through WF_GeneralRequestType.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetGeneralRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {

            var query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.GENERAL, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_GeneralsRequest).Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                GeneralsRequest = new Models.WorkFlow.GeneralsRequestModel()
                {
                    GeneralType = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.WF_MasterRequests.WF_GeneralsRequest.WF_GeneralRequestType.Name
                },
                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.GENERAL,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // ToList runs the query and returns the projected list.
            return query.ToList();
        }
        #endregion

        #region طلبات السيارات
        /// <summary>
        /// Reads the signatures of VEHICLE requests. The nested model carries the vehicle type and
        /// direction names, the requested time range and whether the whole day is booked.
        /// </summary>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetVehicleRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            var query = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Requests.RequestTypes.VEHICLE, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_VehiclesRequest).Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel()
            {
                VehiclesRequest = new Models.WorkFlow.VehiclesRequestModel()
                {
                    VehicleTypeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_VehiclesRequest.WF_VehicleType.Arabic_Name : p.WF_MasterRequests.WF_VehiclesRequest.WF_VehicleType.Name,
                    DirectionName = ((int)LanguageId == 1) ? p.WF_MasterRequests.WF_VehiclesRequest.WF_Direction.Arabic_Name : p.WF_MasterRequests.WF_VehiclesRequest.WF_Direction.Name,
                    RequestFromTime = p.WF_MasterRequests.WF_VehiclesRequest.RequestFromTime,
                    RequestToTime = p.WF_MasterRequests.WF_VehiclesRequest.RequestToTime,
                    IsFullDay = (bool)p.WF_MasterRequests.WF_VehiclesRequest.IsFullDay
                },
                Comment = p.SignatureComment,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                RequestDate = p.WF_MasterRequests.RequestDate,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = ((int)LanguageId == 1) ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                MainType = p.WF_MasterRequests.MainType,
                Turn = p.Turn,
                RequestTypeCode = (int)Requests.RequestTypes.VEHICLE,
                PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                UserName = p.SecurityUser.UserName,
                RequestSignatureCode = p.MasterRequestSignatureCode,
                OldUserCode = p.UserCode,
                TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
            });

            // ToList runs the query. The result is the list GetRequestSignaturesByRequestType
            // returns for VEHICLE.
            return query.ToList();
        }
        #endregion
        #endregion
    }
}
