/*
 * Checks WorkFlow controllers, smart-request strategies and ApiWorkFlowService against Api, a
 * RealProxy implementing IApiWorkFlowService. Api records every method call as an array holding
 * the method name followed by its arguments. Its reply is a completed task whose envelope is
 * marked succeeded unless the method name is in Failing, and it carries the registered Responses
 * entry when one exists. Tests read Calls to prove that a refused save sent nothing, or to inspect
 * exactly what was sent. SignedIn gives a controller a session holding user 42 / employee 7. Tests
 * that need HttpContext.Current set it themselves and clear it in finally. Answer reads one
 * property of a JsonResult's data by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using BLL.Base;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers;
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.ClientRequestsDto;
using Models.WorkFlow.Resources;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// Rules the request, signature and set-up screens hold before they reach the workflow back end: what they
    /// refuse to post, and what they post to it.
    /// </summary>
    public class WorkFlowScreenRulesTests
    {
        [Fact]
        public async Task ClosingExceptionsWithNoEmployeeSelectedAreRefused()
        {
            var api = new Api();

            // An empty model names no employee, so the save must be refused with the
            // select-at-least-one message and make no back-end call at all.
            var result = await new ClosingExceptionsController(api.Service).Save(new RequestTypeClosingExceptionModel());

            var answer = (G<bool, string>)((JsonResult)result).Data;
            Assert.False(answer.IsSucceeded);
            Assert.Equal(CommonRes.MsgSelectAtLeastOneRecord, answer.Msg);
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task ClientTransferSignaturesWithARowNotDecidedAreRefused()
        {
            var api = new Api();
            // The second row has Approved = 0, meaning it is undecided, and that one row is enough
            // to refuse the whole list.
            var rows = new List<ApiClientMasterRequestsSignatureModel>
            {
                new ApiClientMasterRequestsSignatureModel { MasterRequestSignatureCode = 1, Approved = 1 },
                new ApiClientMasterRequestsSignatureModel { MasterRequestSignatureCode = 2, Approved = 0 }
            };

            var result = await new ClientTransferRequestSignatureController(api.Service).Save(rows);

            Assert.Equal(false, Answer(result, "IsSucceeded"));
            Assert.Equal(ValidationMessageRes.SelectAnotherOption, Answer(result, "Message"));
            // Only the save method is required to be absent, so other lookups made before the
            // refusal do not fail this test.
            Assert.DoesNotContain(api.Calls, c => (string)c[0] == "SaveClientMasterRequestSignature");
        }

        [Fact]
        public async Task APaymentTypeNotRelatedToItsOwnTrackIsSavedWithoutATrack()
        {
            var api = new Api();
            // RelatedTo = 1 together with TrackId 4 should reach the back end with TrackId cleared
            // to null.
            var model = new FinancialPaymentTypeModel { RelatedTo = 1, TrackId = 4, Name = "Advance" };

            await new FinancialPaymentTypeController(api.Service).Save(model);

            var call = Assert.Single(api.Calls);
            Assert.Equal("AddFinancialPaymentType", call[0]);
            // call[0] is the method name, so call[1] is the first argument, the model as sent.
            Assert.Null(((FinancialPaymentTypeModel)call[1]).TrackId);
        }

        [Fact]
        public async Task ADirectionWithACodeIsEditedUnderThatCode()
        {
            var api = new Api();
            var model = new DirectionModel { DirectionCode = 6, Name = "North" };

            // A non-zero DirectionCode takes the edit path; call[2], the second argument, must be
            // that code, 6.
            await new DirectionController(api.Service).Save(model);

            var call = Assert.Single(api.Calls);
            Assert.Equal("EditDirection", call[0]);
            Assert.Equal(6, call[2]);
        }

        [Fact]
        public async Task AVacationRequestBeingEditedIsSentUnderItsUnitNumber()
        {
            var api = new Api();
            var request = new ApiCombinedVacationsRequestModel { VacationRequestId = 40, UnitNumber = 77, EmployeeId = 5 };

            // VacationRequestId is 40 and UnitNumber is 77. The edit must be keyed by 77, and the
            // reply reports success because the method is not in Failing.
            var result = await new CombinedVacationsRequestApiController(api.Service).SaveRequest(request);

            var call = Assert.Single(api.Calls, c => (string)c[0] == "EditCombinedVacationRequest");
            Assert.Equal(77, call[2]);
            Assert.Equal(true, Answer(result, "success"));
        }

        [Fact]
        public async Task AFingerPrintRequestNotLinkedToProjectAndTasksIsSavedWithoutItsFingerArea()
        {
            var api = new Api();
            // Attendance by project is on but not linked to project and tasks, so the finger area,
            // project area and out time are all expected to be cleared on the model that is sent.
            var request = new ApiFingerPrintRequestModel
            {
                FingerPrintRequestId = 12,
                IsUserAttendanceByProject = true,
                IsAttendanceLinkedToProjectAndTasks = false,
                FingerAreaCode = 3,
                FingerAreaProjectsCode = 4,
                OutFingerPrintTime = "17:00"
            };

            await new FingerPrintRequestApiController(api.Service).Save(request);

            var call = Assert.Single(api.Calls, c => (string)c[0] == "EditFingerPrintRequest");
            var saved = (ApiFingerPrintRequestModel)call[1];
            Assert.Null(saved.FingerAreaCode);
            Assert.Null(saved.FingerAreaProjectsCode);
            Assert.Null(saved.OutFingerPrintTime);
        }

        [Fact]
        public async Task AnEmployeeWithoutATrackGetsNoTrackRatherThanAnError()
        {
            var api = new Api();

            // No Responses entry exists for the track lookup, so its envelope keeps a default
            // Response. The JSON should then carry a null TrackID and a false IsOverloadBudget
            // rather than raise an exception.
            var result = await new EmployeeTrackApiController(null, api.Service).GetEmployeeTrack(5, 3);

            Assert.Null(Answer(result, "TrackID"));
            Assert.Equal(false, Answer(result, "IsOverloadBudget"));
        }

        [Fact]
        public async Task ANewChangeDayOffRequestOpensForAnEmployeeWithNoTrack()
        {
            var controller = SignedIn(new ChangeDayoffRequestController(new Api().Service));

            // The cast selects the Save overload taking long?. The new model takes EmployeeId 7
            // from SignedIn's LoggedUser, and TrackCode 0 because no track came back.
            var result = await controller.Save((long?)null);

            var model = (ChangeDayoffRequestModel)((ViewResultBase)result).Model;
            Assert.Equal(7, model.EmployeeId);
            Assert.Equal(0, model.TrackCode);
        }

        [Fact]
        public void TheVacationReportFilterAsksForSalaryAdvanceAsABitValue()
        {
            var controller = SignedIn(new CombinedVacationsRequestApiController(new Api().Service));

            // A true SrchSalaryAdvanceRequired must appear in the SQL filter text as the bit value
            // 1.
            var filter = controller.GetVacationRequestFilter(new RequestSearch { SrchSalaryAdvanceRequired = true }).ToString();

            Assert.Contains("[WF_VacationRequest].SalaryAdvanceRequired = 1", filter);
        }

        [Fact]
        public async Task ASmartBonusRequestOfAnEmployeeWithNoTrackIsSentWithTrackZero()
        {
            var api = new Api();
            var model = new Models.WorkFlow.ApiDto.ApiMasterRequestsModel { EmployeeCode = 5 };

            // At the Notes step with text "Thanks", the bonus strategy is expected to send
            // AddBonusRequest, leave TrackCode at 0 for an employee with no track, and report the
            // step valid.
            var response = await new BonusRequestStrategy(api.Service, model).ProcessRequest(null, "Thanks", "Notes", new List<string>(), null, null);

            Assert.Contains(api.Calls, c => (string)c[0] == "AddBonusRequest");
            Assert.Equal(0, model.TrackCode);
            Assert.True(response.IsValid);
        }

        [Fact]
        public async Task ASmartResignationOfAnEmployeeWhoManagesNoUnitAsksForTheDateNext()
        {
            var model = new ApiResignationRequestModel { EmployeeCode = 5 };

            // No managed unit comes back from the default replies, so after ResignationCode "3"
            // the next step must be ResignationDate with its resource prompt.
            var response = await new ResignationRequestStrategy(new Api().Service, model).ProcessRequest("3", "3", "ResignationCode", new List<string>());

            Assert.Equal("ResignationDate", response.PropertyName);
            Assert.Equal(SmartRequestRes.ResignationRequestDate, response.Message);
        }

        [Fact]
        public async Task MonthlyEffectSignaturesWithARowNotDecidedAreRefused()
        {
            var api = new Api();
            // Both rows belong to request 9 and the second is undecided. Here Calls must be
            // completely empty, which is stricter than the client transfer test.
            var rows = new List<ApiMasterRequestsSignatureModel>
            {
                new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = 1, MasterRequestCode = 9, Approved = 1 },
                new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = 2, MasterRequestCode = 9, Approved = 0 }
            };

            var result = await new MonthlyEffectsRequestSignatureApiController(api.Service).Save(rows, null, false);

            Assert.Equal(false, Answer(result, "Success"));
            Assert.Equal(ValidationMessageRes.SelectAnotherOption, Answer(result, "message"));
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task HealthCertificateSignaturesStillWaitingForApprovalAreRefused()
        {
            var api = new Api();
            // A row still waiting for approval counts as undecided, so nothing is sent.
            var rows = new List<ApiMasterRequestsSignatureModel>
            {
                new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = 4, Approved = (byte)ApprovedType.WaitingApproval }
            };

            var result = await new HealthCertificateRequestSignatureController(api.Service).Save(rows, new HealthCertificateRequestModel());

            Assert.Equal(false, Answer(result, "success"));
            Assert.Equal(ValidationMessageRes.SelectAnotherOption, Answer(result, "message"));
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task FamilyMembersSharingAnIdNumberAreRefusedForAnInsuranceRegistration()
        {
            var api = new Api();
            // The two family members share IdNumber "1020", so the registration must be refused
            // with the duplicate-ID message before any call is made.
            var model = new ApiMasterRequestsModel
            {
                MedicalInsuranceRequest = new MedicalInsuranceRegisterRequestModel
                {
                    MedicalInsuranceRequestStatusCode = 3,
                    MedicalInsuranceRequestFamilyMembers = new List<MedicalInsuranceRequestFamilyMemberModel>
                    {
                        new MedicalInsuranceRequestFamilyMemberModel { Name = "Sara", Arabic_Name = "سارة", IdNumber = "1020" },
                        new MedicalInsuranceRequestFamilyMemberModel { Name = "Omar", Arabic_Name = "عمر", IdNumber = "1020" }
                    }
                }
            };

            var result = await new MedicalInsuranceRegisterRequestController(api.Service).Save(model);

            Assert.Equal(false, Answer(result, "success"));
            Assert.Equal(MedicalInsuranceRegisterRequestRes.MsgCantAddMoreThanFamilyMembersBysameIdNumber, Answer(result, "resultMessage"));
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task ALetterAuthorityWithACodeIsEditedUnderThatCode()
        {
            var api = new Api();
            var model = new LetterAuthorityModel { LetterAuthorityCode = 5, Name = "Manager" };

            var result = await new LetterAuthorityController(api.Service).Save(model);

            var call = Assert.Single(api.Calls);
            Assert.Equal("EditLetterAuthority", call[0]);
            // Assert.Same proves the controller passed the posted model object itself, and call[2]
            // proves the edit is keyed by LetterAuthorityCode 5.
            Assert.Same(model, call[1]);
            Assert.Equal(5, call[2]);
            Assert.Equal(ValidationMessageRes.SaveSuccess, Answer(result, "message"));
        }

        [Fact]
        public async Task AnEmployeeWithoutATrackOpensANewMaintenanceRequest()
        {
            var controller = new MaintenanceRequestController(new Api().Service);
            // Built by hand rather than through SignedIn because this test needs EmployeeCode 5
            // and UserCode 1. The session is attached with SessionStateUtility so
            // controller.Session can read it through HttpContextWrapper.
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 1, EmployeeCode = 5 };
            context.Application["AppSettings"] = new AppSettings { TimeZoneInfo = TimeZoneInfo.Utc };
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);

            // (int?)null selects the overload that opens a new request; the result must be a
            // partial view whose model carries employee 5.
            var result = await controller.Save((int?)null);

            var model = Assert.IsType<ApiMasterRequestsModel>(Assert.IsType<PartialViewResult>(result).Model);
            Assert.Equal(5, model.EmployeeCode);
        }

        [Fact]
        public async Task ARequestHistoryIsSearchedForTheSignedInUserNotTheUserTheFormNames()
        {
            var api = new Api();
            // The history read gets an empty list instead of a default Response.
            api.Responses["GetLoanRequestHistory"] = new List<EmployeeRequestHistoryModel>();
            var controller = SignedIn(new EmployeeHistoryCommonController(api.Service));

            // The form names user 9 and employee 5, but the search sent to the back end must carry
            // the signed-in user 42.
            await controller.EmployeeHistory_Read(new Kendo.Mvc.UI.DataSourceRequest(), new HistorySearch { RequestType = (int)ERPWeb.Areas.WorkFlow.Controllers.RequestTypes.Loan, HistoryEmployeeId = 5, SrchUserId = 9 }, null);

            var call = Assert.Single(api.Calls, c => (string)c[0] == "GetLoanRequestHistory");
            Assert.Equal(42, ((RequestSearch)call[1]).SrchUserId);
        }

        [Fact]
        public async Task AGeneralRequestOfAnotherUserIsNotEditedFromAFormThatNamesTheEditorAsItsMaker()
        {
            var api = new Api();
            api.Responses["GetGeneralRequest"] = new ApiMasterRequestsModel { MasterRequestCode = 9, CreatedBy = 5 };
            var controller = SignedIn(new GeneralRequestController(api.Service));
            ((LoggedUser)controller.Session["LoggedUser"]).UserPrivileges = new List<int> { 3347 };

            // The stored request was made by user 5, while the posted form claims maker 42, the
            // editor. Because the stored maker differs, the edit must be refused and
            // EditGeneralRequest never sent.
            var result = await controller.Save(new ApiMasterRequestsModel { MasterRequestCode = 9, CreatedBy = 42, DisplayFromSig = true });

            var answer = (ERPWeb.g<bool, string>)((JsonResult)result).Data;
            Assert.False(answer.IsSucceeded);
            Assert.Equal(WFCommonRes.MsgCantEditRequestHaveAction, answer.Msg);
            Assert.DoesNotContain(api.Calls, c => (string)c[0] == "EditGeneralRequest");
        }

        [Fact]
        public async Task ARequestsDetailsSignaturesAndAttachmentAreRefusedToAUserWithNeitherItsScreenNorItsSignatureScreen()
        {
            // Signs the controller in, then empties its privileges, so the user holds neither the
            // screen's privilege nor its signature screen's privilege.
            T Plain<T>(T controller) where T : Controller
            {
                ((LoggedUser)SignedIn(controller).Session["LoggedUser"]).UserPrivileges = new List<int>();
                return controller;
            }

            // Synchronous and awaited actions are mixed here; only the Api controllers take a
            // service, and each gets a fresh Api.
            var unauthorized = new ActionResult[]
            {
                Plain(new LoanRequestController()).Details(7),
                Plain(new LoanRequestController()).LoanRequestSignatures(7),
                Plain(new ResignationRequestController()).Details(7),
                Plain(new ResignationRequestController()).ResignationRequestSignatures(7),
                Plain(new ResignationRequestController()).DisclaimerRequestSignatures(7),
                Plain(new OverTimeRequestFinalSignatureController()).Details(7),
                Plain(new OverTimeRequestController()).Details(7),
                Plain(new OverTimeRequestController()).OverTimeRequestSignatures(7),
                Plain(new OverTimeRequestController()).OverTimeRequestFinalSignatures(7),
                await Plain(new OverTimeRequestApiController(new Api().Service)).Details(7),
                await Plain(new OverTimeRequestApiController(new Api().Service)).OverTimeRequestSignatures(7),
                await Plain(new OverTimeRequestApiController(new Api().Service)).OverTimeRequestFinalSignatures(7),
                Plain(new ResignationRequestSignatureController()).ShowAttachementFile(7, "letter.pdf")
            };

            // Every result must be a ViewResult naming the unauthorized view, not data for request
            // 7.
            Assert.All(unauthorized, result => Assert.Equal("Security/UnAuthorized", Assert.IsType<ViewResult>(result).ViewName));
        }

        [Fact]
        public async Task APromotionIsNotHrApprovedByAUserWithoutTheHrApprovalPrivilege()
        {
            var api = new Api();
            api.Responses["GetPromotionRequest"] = new ApiPromotionRequestModel { PromotionRequestCode = 7 };
            var controller = SignedIn(new PromotionRequestApiController(api.Service, null));
            ((LoggedUser)controller.Session["LoggedUser"]).UserPrivileges = new List<int>();

            // With no privileges, HR approval of request 7 must show the unauthorized view and
            // never send ConfirmPromotionApproval.
            var result = await controller.ConfirmApproval(7);

            Assert.Equal("Security/UnAuthorized", Assert.IsType<ViewResult>(result).ViewName);
            Assert.DoesNotContain(api.Calls, c => (string)c[0] == "ConfirmPromotionApproval");
        }

        [Fact]
        public async Task AReimbursementRequestIsEditedOnlyWithTheEditPrivilege()
        {
            var api = new Api();
            var controller = SignedIn(new ReimbursementRequestController(api.Service));
            ((LoggedUser)controller.Session["LoggedUser"]).UserPrivileges = new List<int> { SecPrivilegeRes.ReimbursementRequest_Add };

            // MasterRequestCode 9 makes this an edit, which the add privilege alone does not
            // allow.
            var result = await controller.Save(new ApiMasterRequestsModel { MasterRequestCode = 9, ReimbursementRequest = new ReimbursementRequestModel() });

            Assert.Equal("Security/UnAuthorized", Assert.IsType<ViewResult>(result).ViewName);
            Assert.DoesNotContain(api.Calls, c => (string)c[0] == "EditReimbursementRequest");

            ((LoggedUser)controller.Session["LoggedUser"]).UserPrivileges = new List<int> { SecPrivilegeRes.ReimbursementRequest_Edit };
            // The same controller gets the edit privilege. Calls keeps the first attempt's
            // records, and that attempt made no edit, so finding the edit afterwards proves it
            // came from this save.
            await controller.Save(new ApiMasterRequestsModel { MasterRequestCode = 9, ReimbursementRequest = new ReimbursementRequestModel() });

            Assert.Contains(api.Calls, c => (string)c[0] == "EditReimbursementRequest");
        }

        [Fact]
        public async Task AFinancialPaymentHrRequestIsSentWithTheProvideWorkflowFlagOfItsSaver()
        {
            var api = new Api();
            api.Responses["GetFinancialPaymentHRRequest"] = new ApiMasterRequestsModel { MasterRequestCode = 9, CreatedBy = 42 };
            var sent = new List<bool>();
            // OnCall reads ProvideWorkflowAtAnyTime at the moment of each call whose first
            // argument is a master request model, so a later change to the model cannot alter what
            // was recorded.
            api.OnCall = c => { if (c[1] is ApiMasterRequestsModel m) sent.Add(m.ProvideWorkflowAtAnyTime); };
            var controller = SignedIn(new FinancialPaymentHrRequestController(api.Service));
            ((LoggedUser)controller.Session["LoggedUser"]).UserPrivileges = new List<int> { 1132 };
            // Builds a request with an empty details list; code 9 matches the stored request, and
            // null makes a new one.
            ApiMasterRequestsModel Request(int? code) => new ApiMasterRequestsModel
            {
                MasterRequestCode = code,
                FinancialPaymentHrRequestNavigations = new FinancialPaymentHrRequestModel { FinancialPaymentHrRequestDetails = new List<FinancialPaymentHrRequestDetailsModel>() }
            };

            await controller.Save(Request(9));
            await controller.Save(Request(null));

            // Exactly two such calls are expected, from the edit and the add, and both must carry
            // true.
            Assert.Equal(new[] { true, true }, sent);
        }

        [Fact]
        public async Task AStoreTransactionIsNotSavedWhenTheStoreKeepersSignatureIsNotSaved()
        {
            var api = new Api();
            // SaveStoreUserSignature is answered with IsSucceded false, while every other method
            // still succeeds.
            api.Failing.Add("SaveStoreUserSignature");
            api.Responses["GetMasterRequestSignatureById"] = new ApiMasterRequestsSignatureModel();
            api.Responses["GetStoreTransactionRequestById"] = new ApiMasterRequestsModel
            {
                StoreTransactionRequestNavigations = new StoreTransactionRequestsModel { StoreTransactionRequestsDetailsNavigation = new List<StoreTransactionRequestsDetailsModel>() }
            };
            // If AddStoreTransaction were reached, it would return serial 1.
            api.Responses["AddStoreTransaction"] = new Models.ERP.INV.StoreTransactionMasterModel { StoreTransactionMasterSerial = 1 };
            var controller = SignedIn(new StoreRequestSignatureController(api.Service));
            ((LoggedUser)controller.Session["LoggedUser"]).UserPrivileges = new List<int> { (int)PrivilegeIDs.Signature };
            // The controller's path reads the static HttpContext.Current; its session shares the
            // same LoggedUser object as the controller's session.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/WorkFlow", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["LoggedUser"] = controller.Session["LoggedUser"];
            try
            {
                var result = await controller.StoreTransaction(new Models.ERP.INV.StoreTransactionMasterModel { MasterRequestCode = 5 });

                Assert.DoesNotContain(api.Calls, c => (string)c[0] == "AddStoreTransaction");
                Assert.Equal(false, Answer(result, "result"));
            }
            finally
            {
                // Cleared in finally, so a failing assertion does not leave this context current
                // for later tests.
                HttpContext.Current = null;
            }
        }

        [Fact]
        public async Task ANewMedicalInsuranceCancelRequestsFilesAreKeptUnderTheNewRequest()
        {
            // A random folder under the temp path, so runs do not share files.
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var branch = new Models.DALTATOWebClients.BranchModel();
            // The upload folder is the branch's temp archive folder plus the user code 42 padded
            // to seven digits. The leading "~" and "/" are trimmed because Path.Combine discards
            // the root when its second part is rooted.
            string upload = Path.Combine(root, (branch.TempArchiveFolder + "0000042").TrimStart('~', '/'));
            Directory.CreateDirectory(upload);
            File.WriteAllBytes(Path.Combine(upload, "card.pdf"), new byte[] { 1 });
            var api = new Api();
            // The add returns request code 77, and the files must move under that new code.
            api.Responses["AddMedicalInsuranceRequest"] = new MasterRequestPostResponseModel { MasterRequestCode = 77 };
            var controller = SignedIn(new MedicalInsuranceCancelRequestController(api.Service));
            _ = new System.Diagnostics.TraceSource("WorkFlow.Tests").Switch; // the hub's tracing reads its settings before the request is current
            var context = new HttpContext(new HttpRequest("", "http://localhost/WorkFlow", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 42, SelectedBranch = branch };
            HttpContext.Current = context;
            // FolderContext makes Server.MapPath resolve the site folders under root, so files are
            // read and written inside the test folder.
            controller.ControllerContext = new ControllerContext(new FolderContext(context, root), new RouteData(), controller);
            try
            {
                await controller.Save(new ApiMasterRequestsModel
                {
                    MedicalInsuranceRequest = new MedicalInsuranceRegisterRequestModel(),
                    WfMasterRequestsFiles = new List<ApiMasterRequestsFileModel> { new ApiMasterRequestsFileModel { FileName = "card.pdf" } }
                });

                // Expected at the branch's WorkFlow folder, under 77 padded to seven digits, with
                // the original file name.
                Assert.True(File.Exists(Path.Combine(root, (branch.WorkFlowFolder + "/047/0000077/card.pdf").TrimStart('~', '/'))));
            }
            finally
            {
                HttpContext.Current = null;
                // Removes the whole temp tree, including the moved file.
                Directory.Delete(root, true);
            }
        }

        /// <summary>The request, with the site's folders mapped under a folder of the test.</summary>
        private sealed class FolderContext : HttpContextWrapper
        {
            /// <summary>
            /// Maps a virtual path by trimming leading "~" and "/" and combining with the root; for
            /// example "~/a/b" becomes root combined with "a/b".
            /// </summary>
            private sealed class Folder : HttpServerUtilityBase
            {
                private readonly string _root;
                public Folder(string root) { _root = root; }
                public override string MapPath(string path) => Path.Combine(_root, path.TrimStart('~', '/'));
            }

            private readonly HttpServerUtilityBase _server;
            public FolderContext(HttpContext context, string root) : base(context) { _server = new Folder(root); }
            /// <summary>
            /// Only Server is replaced; every other member goes to the wrapped HttpContext.
            /// </summary>
            public override HttpServerUtilityBase Server => _server;
        }

        [Fact]
        public async Task ANewEmployeesRequestsSignaturesAreAskedOfTheNewEmployeesSignatureRoute()
        {
            var calls = new List<object[]>();
            // An Api over IIntegrationManager with a list this test owns, passed to the real
            // ApiWorkFlowService so its outgoing integration call is recorded.
            var manager = (DALTATO.Integration.IIntegrationManager)new Api(typeof(DALTATO.Integration.IIntegrationManager), calls).GetTransparentProxy();
            var context = new HttpContext(new HttpRequest("", "http://localhost/WorkFlow", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // The client lists a WebSite API with URL "web-site", which the service looks up from
            // the session's user.
            context.Session["LoggedUser"] = new LoggedUser
            {
                UserCode = 42,
                Client = new Models.DALTATOWebClients.ClientModel
                {
                    Apis = new List<Models.DALTATOWebClients.ClientAPIWithURLModel> { new Models.DALTATOWebClients.ClientAPIWithURLModel { ApiId = (int)Models.DALTATOWebClients.ClientApi.WebSite, ApiUrl = "web-site" } }
                }
            };
            HttpContext.Current = context;
            try
            {
                await new ApiWorkFlowService(manager, null).GetNewEmployeesRequestsSignatures(5);
            }
            finally
            {
                HttpContext.Current = null;
            }

            var call = Assert.Single(calls);
            // Records are laid out as name first, then arguments, so call[2] and call[3] are the
            // second and third arguments: the route and employee 5.
            Assert.Equal("NewEmplyeesRequestSignature/GetNewEmployeesRequestSignatures", call[2]);
            Assert.Equal(5, call[3]);
        }

        /// <summary>
        /// The controller as a signed-in employee's request reaches it: a session holding the user.
        /// </summary>
        private static T SignedIn<T>(T controller) where T : Controller
        {
            // A 20-minute in-process session with cookies, attached so the controller's Session
            // works outside a web server.
            var context = new HttpContext(new HttpRequest("", "http://localhost/WorkFlow", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 42, EmployeeCode = 7 };
            // AppSettings with a UTC time zone is placed in application state for controller code
            // that reads it.
            context.Application["AppSettings"] = new AppSettings { TimeZoneInfo = TimeZoneInfo.Utc };
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
            return controller;
        }

        private static object Answer(ActionResult result, string name)
        {
            // The data is often an anonymous object, so the property is read by name. A wrong name
            // makes GetProperty return null and fails the test with a null reference.
            var data = ((JsonResult)result).Data;
            return data.GetType().GetProperty(name).GetValue(data);
        }

        /// <summary>
        /// Stands in for the workflow back end's service: records each call (name and arguments) and answers it as
        /// succeeded, with the response given for its method name; a property that is itself a service (the
        /// integration manager) gets its own stand-in.
        /// </summary>
        private sealed class Api : RealProxy
        {
            /// <summary>
            /// A caller can supply the list so that calls through a proxy made outside Service are
            /// visible.
            /// </summary>
            public List<object[]> Calls { get; }

            /// <summary>
            /// Keyed by method name; a registered value becomes the envelope's Response.
            /// </summary>
            public Dictionary<string, object> Responses { get; } = new Dictionary<string, object>();

            /// <summary>The methods whose calls the back end answers as failed.</summary>
            public HashSet<string> Failing { get; } = new HashSet<string>();

            /// <summary>Sees each call as it is made, before the caller goes on.</summary>
            public Action<object[]> OnCall { get; set; }

            /// <summary>
            /// By default the proxy implements IApiWorkFlowService and owns a new call list.
            /// </summary>
            public Api() : this(typeof(IApiWorkFlowService), new List<object[]>()) { }

            public Api(Type service, List<object[]> calls) : base(service)
            {
                Calls = calls;
            }

            /// <summary>
            /// Each access returns a transparent proxy over this same instance, so every Service
            /// obtained from one Api shares Calls, Responses and Failing.
            /// </summary>
            public IApiWorkFlowService Service => (IApiWorkFlowService)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                object reply = null;
                // Property getters and setters are not recorded. A getter of interface type gets a
                // new Api with its own empty list, so calls made through it never appear in this
                // Calls.
                if (method.IsSpecialName && (method.Name.StartsWith("get_") || method.Name.StartsWith("set_")))
                {
                    if (method.ReturnType.IsInterface)
                        reply = new Api(method.ReturnType, new List<object[]>()).GetTransparentProxy();
                }
                else
                {
                    // The record is the method name followed by the arguments in order, which is
                    // why tests read argument n at index n.
                    var record = new List<object> { method.Name };
                    record.AddRange(call.Args);
                    Calls.Add(record.ToArray());
                    // OnCall receives its own copy of the array, so changing it does not alter
                    // Calls.
                    OnCall?.Invoke(record.ToArray());
                    // Only Task<T> returns get a built reply; any other return type gets null.
                    if (method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>))
                    {
                        Type envelope = method.ReturnType.GetGenericArguments()[0];
                        object value = Activator.CreateInstance(envelope);
                        // The envelope comes from its parameterless constructor. The property is
                        // looked up as spelled "IsSucceded" and skipped if absent, and it is false
                        // only for names in Failing.
                        envelope.GetProperty("IsSucceded")?.SetValue(value, !Failing.Contains(method.Name));
                        if (Responses.TryGetValue(method.Name, out object response))
                            envelope.GetProperty("Response").SetValue(value, response);
                        // T is known only at run time, so Task.FromResult<T> is built through
                        // reflection to produce an already completed task.
                        reply = typeof(Task).GetMethod("FromResult").MakeGenericMethod(envelope).Invoke(null, new[] { value });
                    }
                }
                // Returns the reply with no out arguments, keeping the caller's call context.
                return new ReturnMessage(reply, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
