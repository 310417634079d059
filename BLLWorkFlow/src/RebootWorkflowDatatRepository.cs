/*
 * Empties the workflow request, employee track and notification tables and reports which request
 * types could not be fully cleared. DeleteAllWorkflowData drives the run: it clears the plain
 * request tables, then the master request tables, then employee tracks, then notifications.
 * Failures are collected rather than thrown, either as request type codes or as text messages in a
 * shared list. At the end the codes are turned into localized request type names and joined with
 * the messages into one error string, and OperationResult is set. Plain deletes go through Dapper
 * on a fresh SqlConnection each time, while notifications are removed through the Entity Framework
 * context held by the instance.
 */
using BLL.Base;
using BLL.Common;
using DAL.WorkFlow;
using Dapper;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Repository that wipes workflow data, holding both an Entity Framework context and the raw
    /// connection string for Dapper batches.
    /// </summary>
    public class RebootWorkflowDatatRepository : BaseRepository
    {
        /// <summary>
        /// Guards Dispose(bool) so the context is disposed at most once.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Used only for the request type name lookup and the notification deletion; the plain
        /// table deletes bypass it.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// Kept here so each Dapper batch can open its own SqlConnection.
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// Chooses whether failed request types are reported by their Arabic or English name, and
        /// is passed on to the repositories built in DeleteMasterRequests.
        /// </summary>
        private Models.Base.Languages Language { get; set; }

        /// <summary>
        /// Creates the context from the same connection string that the Dapper batches use, so both
        /// paths work against the same database.
        /// </summary>
        public RebootWorkflowDatatRepository(string connectionString, Models.Base.Languages language) : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
            this.ConnectionString = connectionString;
            this.Language = language;
        }

        /// <summary>
        /// Disposes the context only when called from Dispose(); _disposed is set afterwards in
        /// either case, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            this._disposed = true;
        }

        /// <summary>
        /// Releases the context now and suppresses finalization, because nothing is left for a
        /// finalizer to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs the whole reset and reports through errorMassage and OperationResult instead of
        /// exceptions. OperationResult becomes 1 when nothing failed and 2 when any step failed. If
        /// an exception escapes the steps, only the message is set and OperationResult keeps
        /// whatever an earlier step left in it.
        /// </summary>
        public void DeleteAllWorkflowData(ref string errorMassage)
        {
            try
            {
                // Collects the request type codes whose delete batch threw, filled by ExecuteQuery
                // through DeleteNotMasterRequestTables.
                List<int> listRequestType = new List<int>();


                // Text messages from the steps that fail as a whole (academic, master, track,
                // notification); request type names are appended to it later.
                List<string> erorrCollectionMasage = new List<string>();
                // Error flag, 0 or 1, threaded through the track and notification steps, each of
                // which returns it unchanged or set to 1.
                int error = 0;

                // not Master Tables And All Request signature 
                DeleteNotMasterRequestTables(listRequestType);

                // DeleteMasterRequests replaces this list with a new one, which is why it is
                // passed by ref; the caller only sees the codes through that reassignment.
                List<int> masterRequestTypes = new List<int>();
                // Master Request And It's Detailes
                this.DeleteMasterRequests(erorrCollectionMasage, ref masterRequestTypes, error);
                // DeleteMasterRequests takes error by value, so the caller can only detect its
                // failures through the messages it added to the shared list.
                if (erorrCollectionMasage.Count > 0)
                {
                    error = 1;
                }
                if (masterRequestTypes.Count > 0)
                {
                    listRequestType.AddRange(masterRequestTypes);
                }

                // Employee Tracks
                error = DeleteEmployeeTrackTrales(erorrCollectionMasage, error);

                // Notification 
                error = DeleteNotificationTable(erorrCollectionMasage, error);
                // A failed request type alone is enough to report partial success, even when the
                // error flag is still 0.
                if (error > 0 || listRequestType.Count > 0)
                {
                    if (listRequestType.Count > 0)
                    {
                        // Contains becomes an IN filter on RequestTypeId. A code that appears
                        // twice, such as one recorded by two blocks, still matches its row once,
                        // so each failed type's name appears once. Codes with no WF_RequestType
                        // row add nothing.
                        List<string> lst = _dbContext.WF_RequestType.Where(p => listRequestType.Contains(p.RequestTypeId)).Select(p => Language == Models.Base.Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn).ToList();
                        erorrCollectionMasage.AddRange(lst);
                    }

                    // Joins messages and names with underscores. For example, a track failure
                    // message M plus failed types named A and B gives "M_A_B" inside the resource
                    // format.
                    errorMassage = string.Format(ValidationMessageRes.RebootSystemSavedSuccessWithErrorInSomeRows,
                    string.Join("_", erorrCollectionMasage));
                    // The partial-success code, used whenever anything was collected above.
                    this.OperationResult = 2;
                }
                else
                {
                    this.OperationResult = 1;
                }
            }
            catch (Exception)
            {
                // Any exception escaping the steps, for example from the name lookup, yields the
                // same format with an empty list of names.
                errorMassage = string.Format(ValidationMessageRes.RebootSystemSavedSuccessWithErrorInSomeRows, "");
            }
        }

        /// <summary>
        /// Deletes each plain request type's tables in fixed groups, one ExecuteQuery batch per
        /// group with that group's request type code. A failing group only adds its code to
        /// listRequestType; later groups still run.
        /// </summary>
        private void DeleteNotMasterRequestTables(List<int> listRequestType)
        {
            List<string> tableNams = new List<string>();

            // PromotionRequest 
            tableNams = new List<string>
                {
                        "WF_PromotionRequestCondition",
                        "WF_PromotionRequestDetail",
                        "WF_PromotionRequestSignature",
                        "WF_PromotionRequest"
                    };

            // Statements run in list order, so the condition, detail and signature tables are
            // emptied before WF_PromotionRequest itself.
            ExecuteQuery(listRequestType, tableNams, 10);

            // VacationRequest
            tableNams = new List<string>
                {
                        "WF_VacationRequestSignature",
                        "WF_VacationRequestDetail",
                        "WF_VacationRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 11);

            // CasualRequest
            tableNams = new List<string>
                {
                        "WF_CasualRequestSection",
                        "WF_CasualRequestSignature",
                        "WF_CasualRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 8);

            // ChangeDayoffRequest
            tableNams = new List<string>
                {
                        "WF_ChangeDayoffRequestSignature",
                        "WF_ChangeDayoffRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 18);

            // NewHireRequest
            tableNams = new List<string>
                 {
                        "WF_Keeping",
                        "WF_EmployeesExperiences",
                        "WF_SalaryDetail",
                        "WF_NewHireRequestFiles",
                        "WF_NewHireRequestCondition",
                        "WF_NewHireRequestSignature",
                        "WF_NewHireRequestSignature",
                        "WF_NewHireRequest"
                    };
            // If this batch throws, code 5 is added to listRequestType and the remaining groups
            // below still run.
            ExecuteQuery(listRequestType, tableNams, 5);


            // ResignationRequest
            tableNams = new List<string>
                {
                        "WF_ResignationRequestSignature",
                        "WF_ResignationRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 7);


            // PermissionRequest
            tableNams = new List<string>
                {
                        "WF_PermissionRequestSignature",
                        "WF_PermissionRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 2);


            // OverTimeRequest
            tableNams = new List<string>
                {
                        "WF_OverTimeRequestSignature",
                        "WF_OverTimeRequestFinalSignature",
                        "WF_OverTimeRequestDetails",
                        "WF_OverTimeRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 3);

            // CasualRequest
            tableNams = new List<string>
                {
                        "WF_CasualRequestSection",
                        "WF_CasualRequestSignature",
                        "WF_CasualRequest"
                    };

            // This group repeats tables and code already handled above; by this point the tables
            // are usually already empty, so the deletes affect no rows.
            ExecuteQuery(listRequestType, tableNams, 8);

            // AirTicketRequest
            tableNams = new List<string>
                {
                        "WF_AirTicketOfferFile",
                        "WF_AirTicketOffer",
                        "WF_AirTicketRequestSignature",
                        "WF_AirTicketRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 4);


            // FingerPrintRequest
            tableNams = new List<string>
                {
                        "WF_FingerPrintRequestSignature",
                        "WF_FingerPrintRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 6);

            // LoanRequest
            tableNams = new List<string>
                {
                        "WF_LoanRequestSignature",
                        "WF_LoanRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 9);


            // PenaltyRequest
            tableNams = new List<string>
                {
                        "WF_PenaltyRequestSignature",
                        "WF_PenaltyRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 13);


            // New EmployeesRequest
            tableNams = new List<string>
                {
                        "WF_StaffReplacement",
                        "WF_NewEmployeesRequestSignature",
                        "WF_NewEmployeesRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 14);


            // ChangeDayoffRequest
            tableNams = new List<string>
                {
                        "WF_ChangeDayoffRequestSignature",
                        "WF_ChangeDayoffRequest"
                    };

            ExecuteQuery(listRequestType, tableNams, 18);

            // OverTimeSymphonyRequest
            tableNams = new List<string>
                {
                        "WF_OverTimeSymphonyRequestSignature",
                        "WF_OverTimeSymphonyRequest"
                    };

            // Reports failures under code 3, the same code as the OverTime group, so a failure in
            // either shows up as one name.
            ExecuteQuery(listRequestType, tableNams, 3);

            // CompensationRequestForADayOfRest
            tableNams = new List<string>
                {
                        "WF_CompensationRequestForADayOfRestSignature",
                        "WF_CompensationRequestFinalDayRestSignature",
                        "WF_CompensationRequestForADayOfRest"
                    };

            ExecuteQuery(listRequestType, tableNams, 21);

            // Disclaimer
            tableNams = new List<string>
                {
                        "WF_DisclaimerRequestSignature"
                    };

            // Only the signature table is listed for this code.
            ExecuteQuery(listRequestType, tableNams, 17);
        }

        /// <summary>
        /// Empties both employee track tables in a single Dapper batch. On success it returns the
        /// incoming error unchanged, so an earlier 1 is kept; on any exception it returns 1 and
        /// adds a message.
        /// </summary>
        private int DeleteEmployeeTrackTrales(List<string> erorrCollectionMasage, int error)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Delete From WF_EmployeeTrack ");
                sb.AppendLine("Delete From WF_OtherEmployeeTrack ");

                // A fresh connection per call, disposed by the using block; no transaction is
                // opened, so a delete that already completed stays done if a later one fails.
                using (IDbConnection con = new SqlConnection(this.ConnectionString))
                {
                    con.Execute(sb.ToString());
                }
            }
            catch (Exception)
            {
                error = 1;
                erorrCollectionMasage.Add(ValidationMessageRes.MsgCantDeleteEmployeeTrack);
            }

            return error;
        }

        /// <summary>
        /// Removes notifications, and the NotificationUser rows that reference them, whose type
        /// code belongs to an email template type with AppModuleCode 1. It uses the EF context and
        /// returns the error flag just as DeleteEmployeeTrackTrales does.
        /// </summary>
        private int DeleteNotificationTable(List<string> erorrCollectionMasage, int error)
        {
            try
            {
                // The code list is loaded first so the two removals below can filter with an IN on
                // it; if the list is empty, nothing matches and SaveChanges returns 0.
                List<int> lstNotificationTypeCode = _dbContext.EmailTemplateTypes
                       .Where(p => p.AppModuleCode == 1)
                       .Select(a => (int)a.EmailTemplateTypeCode).ToList();

                // The user rows are matched through their Notification navigation, so they are
                // found only while the parent rows still exist; both removals are committed
                // together by the single SaveChanges.
                _dbContext.NotificationUsers.RemoveRange(_dbContext.NotificationUsers.Where(w => lstNotificationTypeCode.Contains(w.Notification.NotificationTypeCode)));
                _dbContext.Notifications.RemoveRange(_dbContext.Notifications.Where(w => lstNotificationTypeCode.Contains(w.NotificationTypeCode)));

                // Stores the number of affected entries; DeleteAllWorkflowData overwrites this
                // with 1 or 2 unless it ends in its own catch.
                this.OperationResult = _dbContext.SaveChanges();
            }
            catch (Exception)
            {
                error = 1;
                erorrCollectionMasage.Add(ValidationMessageRes.MsgCantDeleteEmployeeTrack);
            }

            return error;
        }

        /// <summary>
        /// Builds one DELETE statement per table in list order, runs them as a single batch, and on
        /// any exception records requestType in listRequestType. With isMasterB set, each delete is
        /// wrapped in an existence check so a missing table is skipped rather than causing an
        /// error.
        /// </summary>
        private void ExecuteQuery(List<int> listRequestType, List<string> tableNams, int requestType, bool isMasterB = false)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Table names are concatenated directly into the SQL, so they must be the fixed
                // names supplied by the callers in this class.
                foreach (string table in tableNams)
                {
                    if (!isMasterB)
                    {
                        sb.AppendLine("Delete From " + table + " ");
                    }
                    else
                    {
                        // Checks INFORMATION_SCHEMA.TABLES by name only, without a schema, then
                        // deletes only when the table exists.
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'" + table + "') BEGIN Delete From  " + table + " END ");
                    }
                }
                // No transaction wraps the batch, so statements that completed before a failure
                // are not undone; the code is recorded all the same.
                using (IDbConnection con = new SqlConnection(ConnectionString))
                {
                    con.Execute(sb.ToString());
                }
            }
            catch (Exception)
            {
                // The exception itself is dropped; only the code survives, and the caller turns it
                // into a request type name.
                listRequestType.Add(requestType);
            }
        }

        /// <summary>
        /// Clears the master-type request tables with existence-checked deletes, then, if licensed,
        /// the academic tables, then the shared WF_MasterRequests tables. Failed type codes go into
        /// masterRequestTypes, and failures of the last two blocks go into erorrCollectionMasage.
        /// Setting the local error copy has no effect outside this method.
        /// </summary>
        public void DeleteMasterRequests(List<string> erorrCollectionMasage, ref List<int> masterRequestTypes, int error)
        {
            try
            {
                // Replaces whatever list the caller passed, so codes are never appended to an old
                // list.
                masterRequestTypes = new List<int>();
                // New Job Request
                List<string> tableNams = new List<string>
                {
                        "WF_NewJobRequestCondition",
                        "WF_NewJobRequest"
                    };
                // The fourth argument true makes ExecuteQuery guard each delete with the existence
                // check.
                ExecuteQuery(masterRequestTypes, tableNams, 26, true);

                // Monthly Effects Request
                tableNams = new List<string>
                {
                        "WF_MonthlyEffectsRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 27, true);

                // Bonuse Request
                tableNams = new List<string>
                {
                        "WF_BonusesRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 15, true);


                // Maintenance Request
                tableNams = new List<string>
                {
                        "WF_MaintenancesRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 12, true);


                // Vehicle Request
                tableNams = new List<string>
                {
                        "WF_VehiclesRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 16, true);


                // General Request
                tableNams = new List<string>
                {
                        "WF_GeneralsRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 19, true);


                // Transfer Request
                tableNams = new List<string>
                {
                        "WF_TransferRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 25, true);


                // Store 
                tableNams = new List<string>
                {
                        "WF_StoreTransactionRequestsDetails",
                        "WF_StoreTransactionRequests"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 28, true);


                // Residence
                tableNams = new List<string>
                {
                        "WF_ResidenceRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 29, true);


                // FinancialPaymentRequest
                tableNams = new List<string>
                {
                        "WF_FinancialPaymentRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 30, true);


                // FinancialPaymentHrRequest
                tableNams = new List<string>
                {
                        "WF_FinancialPaymentHrRequestDetails",
                        "WF_FinancialPaymentHrRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 31, true);


                // ChangeEmployeeDataRequest
                tableNams = new List<string>
                {
                        "WF_ChangeEmployeeDataRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 42, true);


                // Reimbursement Request

                tableNams = new List<string>
                {
                        "WF_ReimbursementRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 52, true);


                // HireCandidate Request
                tableNams = new List<string>
                {
                        "WF_HireCandidateRequest",
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 53, true);


                // TaskForce Request
                tableNams = new List<string>
                {
                        "WF_TaskForceRequest",
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 54, true);


                // NewSectionDepart Request
                tableNams = new List<string>
                {
                        "WF_NewSectionDepartRequest",
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 43, true);


                // ChangeSectionDepartRequest Request
                tableNams = new List<string>
                {
                        "WF_ChangeSectionDepartRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 44, true);


                // MedicalInsuranceRequest Request
                tableNams = new List<string>
                {
                        "WF_MedicalInsuranceRequestFamilyMember",
                        "WF_MedicalInsuranceRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 45, true);


                // ScholarshipRequest Request
                tableNams = new List<string>
                {
                        "WF_ScholarshipRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 46, true);


                // PrintBusinessCardRequest Request
                tableNams = new List<string>
                {
                        "WF_PrintBusinessCardRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 48, true);


                // BackToWorkRequest Request
                tableNams = new List<string>
                {
                        "WF_BackToWorkRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 49, true);


                // IntroductionletterRequest Request
                tableNams = new List<string>
                {
                        "WF_IntroductionletterRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 50, true);


                // MedicalInquiryRequest Request
                tableNams = new List<string>
                {
                        "WF_MedicalInquiryRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 51, true);


                // ReimbursementRequest Request
                tableNams = new List<string>
                {
                        "WF_ReimbursementRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 52, true);


                // TimeSheetRequest Request
                tableNams = new List<string>
                {
                        "WF_TimeSheetRequestDetail"
                    };

                // Only the detail table is listed for this code.
                ExecuteQuery(masterRequestTypes, tableNams, 55, true);


                // TargetRequest Request
                tableNams = new List<string>
                {
                        "WF_TargetRequest"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 57, true);


                // PURCHASE Request
                tableNams = new List<string>
                {
                        "WF_PurchasesRequestDetails",
                        "WF_PurchasesRequests"
                    };

                // Each group's detail table comes first, so it is emptied before its header table.
                ExecuteQuery(masterRequestTypes, tableNams, 23, true);

                // Consolidated PURCHASE Request
                tableNams = new List<string>
                {
                        "WF_ConslidatedPurchasesRequestDetails",
                        "WF_ConslidatedPurchasesRequests"
                    };

                ExecuteQuery(masterRequestTypes, tableNams, 56, true);


                // Academic
                try
                {
                    // Both repositories are built from the same connection string and language as
                    // this one.
                    AppModuleRepository _rep = new AppModuleRepository(ConnectionString, this.Language);
                    ConfigParameterRepository _repP = new ConfigParameterRepository(ConnectionString, this.Language);
                    List<int> appModuleCodes = _rep.GetLicensedAppModules().Select(p =>
                    {
                        return p.AppModuleCode;
                    }).ToList();

                    // Reads the "ApiWorked" configuration row; a null result or a value that
                    // Convert.ToBoolean cannot parse throws, and the catch below turns that into a
                    // message.
                    ConfigParameterModel cpm = _repP.GetById("ApiWorked");
                    StringBuilder sb = new StringBuilder();
                    // The academic tables are cleared only when module 16 is among the licensed
                    // modules and the configuration value is true; otherwise the empty builder is
                    // never executed.
                    if (appModuleCodes.Contains(16) && Convert.ToBoolean(cpm.ConfigValue))
                    {
                        // Uses the "Delete TableName" form without FROM, which T-SQL accepts, each
                        // guarded by the same existence check used in ExecuteQuery.
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_Awards') BEGIN Delete  Academic_Awards  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_CoExtraCurricularActivitiesOutComeTypes') BEGIN Delete  Academic_CoExtraCurricularActivitiesOutComeTypes END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_CoExtraCurricularActivities') BEGIN Delete  Academic_CoExtraCurricularActivities  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_PgsupervisionPublications') BEGIN Delete  Academic_PgsupervisionPublications  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_Pgsupervision') BEGIN Delete  Academic_Pgsupervision  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_Committees') BEGIN Delete  Academic_Committees END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_CoursesDoctors') BEGIN Delete  Academic_CoursesDoctors END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_GraduationProjects') BEGIN Delete  Academic_GraduationProjects  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_ProfDevCommunityServices') BEGIN Delete  Academic_ProfDevCommunityServices  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_Publications') BEGIN Delete  Academic_Publications END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_ResearchProfile') BEGIN Delete  Academic_ResearchProfile END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_ScientificActivities') BEGIN Delete  Academic_ScientificActivities  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_Sponsers') BEGIN Delete  Academic_Sponsers  END ");
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Academic_StructInstCapBuildExpansions') BEGIN Delete  Academic_StructInstCapBuildExpansions END ");

                        // All academic deletes go out as one batch on a fresh connection, so a
                        // failure can leave the earlier tables already emptied.
                        using (IDbConnection con = new SqlConnection(ConnectionString))
                        {
                            con.Execute(sb.ToString());
                        }
                    }

                }
                catch (Exception)
                {
                    // Only the local copy changes, since error is passed by value; the message
                    // added next is what the caller actually sees.
                    error = 1;
                    erorrCollectionMasage.Add("Error When DeLete Academic tabls Data");
                }

                try
                {
                    // The shared master request tables are cleared last, after every master type
                    // table above, with the signature, file and condition tables before
                    // WF_MasterRequests.
                    tableNams = new List<string>
                {
                        "WF_MasterRequestsSignature",
                        "WF_MasterRequestsFiles",
                        "WF_MasterRequestsCondition",
                        "WF_MasterRequests"
                    };
                    // Builds the guarded statements inline rather than through ExecuteQuery,
                    // because a failure here is reported as a message instead of a request type
                    // code.
                    StringBuilder sb = new StringBuilder();

                    foreach (string table in tableNams)
                    {
                        sb.AppendLine("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'" + table + "') BEGIN Delete From  " + table + " END ");
                    }

                    // One batch on its own connection; a failure adds the master table message,
                    // which marks the whole run as partial success.
                    using (IDbConnection con = new SqlConnection(ConnectionString))
                    {
                        con.Execute(sb.ToString());
                    }
                }
                catch (Exception)
                {
                    error = 1;
                    erorrCollectionMasage.Add(ValidationMessageRes.MsgCantDeleteMasterReqTableData);
                }
            }
            catch (Exception)
            {
                // Catches anything thrown outside the inner blocks. Nothing is added to the
                // message list here, so the caller learns of such a failure only through codes
                // already recorded.
                error = 1;
            }
        }
    }
}
