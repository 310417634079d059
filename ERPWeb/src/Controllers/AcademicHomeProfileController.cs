/*
 * Serves the sections of an employee's academic profile page as partial views and grid JSON. Each
 * section covers one kind of record: research profiles, publications, scientific activities,
 * committees, professional development and community service, awards, sponsor fund statuses,
 * co/extra-curricular activities, postgraduate supervision and capacity-building activities. Most
 * sections follow the same chain. A list action loads the section's lookup values. A grid action
 * puts the chosen lookup code and an employee code into ViewBag. A _Read action pages that
 * employee's requests of the section's request kind for the grid. A details action loads one
 * request. All academic data comes through the injected workflow service, and security and country
 * repositories are created per call from ConnectionString and CurrentLanguage.
 */
#region Using Directives


using DALTATOArchitectureBase.Utility;

using System.Web.Mvc;

using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;

using System.Collections.Generic;
using System.Web;


using System.Transactions;
using System.Threading.Tasks;

using System.Net.Http;
using System.Net.Http.Headers;
using Models.Common;

using Models.Base;

using BLL.Common;
using Models.Login;
using Models.Security;

using DALTATOArchitectureBase.Paging;
using Models.Base.ERP;

using BLL.Logging;
using Models.Logging;
using Kendo.Mvc.UI;

using Models.ERP;
using Kendo.Mvc.Extensions;

using ERPWeb.Areas.WFAcademic;

using DALTATO.Integration;
using AutoMapper;
using ERPWeb.Hubs;
using EvaluationHelper = DALTATOArchitectureBase.Utility.EvaluationHelper;
using static ERPWeb.Areas.WFAcademic.ApiAcademicEndPoints;
using static Models.Base.RequestsNotification;
#endregion
namespace ERPWeb.Controllers
{
    public class AcademicHomeProfileController : BaseController
    {
        #region DataMember
        /// <summary>
        /// The only per-instance state; every action reads its data through this service and passes
        /// on the Response member of the returned wrapper.
        /// </summary>
        readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        #endregion DataMember
        #region Ctor
        /// <summary>
        /// The service is supplied by whoever constructs the controller; nothing here checks it for
        /// null, so a null service fails at the first action call.
        /// </summary>
        public AcademicHomeProfileController(IApiWFAcademicService apiWorkFlowAcademicService) 
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #endregion Ctor


        #region Researches


        /// <summary>
        /// The permission attribute and the explicit CheckAuthorization call use the same
        /// privilege; when the in-method check fails, the action returns the UnAuthorized view
        /// instead of the partial.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewResearchProfileType })]
        public async Task<ActionResult> ResearchProfileType()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewResearchProfileType))
            {
                return View(UnAuthorized);
            }
            // The lookup list is handed to the partial as returned, so a null Response reaches the
            // view unchanged.
            var response = await _apiWorkFlowAcademicService.GetAcademicResearchProfileType();
            return PartialView("_ResearchProfileType", response.Response);
        }




        /// <summary>
        /// Guarded by the same view privilege as the research type list. A missing employeeCode
        /// falls back to the signed-in user; for example, id 3 with no employeeCode for a user
        /// whose code is 1050 puts 3 and 1050 into ViewBag, and a user with no code gives 0.
        /// </summary>
        public ActionResult ResearchProfileRequestGraid(int id, int? employeeCode)
        {

            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewResearchProfileType))
            {
                return View(UnAuthorized);
            }
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.ResearchProfileTypeCode = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_ResearchProfileRequestGraid");
        }
        /// <summary>
        /// employeeCode is a non-nullable int here, so the caller must send the code that the grid
        /// action placed in ViewBag; no current-user fallback happens on this path.
        /// </summary>
        public async Task<ActionResult> ResearchProfileRequest_Read([DataSourceRequest] DataSourceRequest request, int researchProfileTypeCode, int employeeCode)
        {
            // Created per request because it needs the current connection string and language,
            // which belong to the controller.
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            // Sets the search object field by field; the other sections build theirs with the
            // RequestSearch factory instead.
            RequestSearch Serch = new RequestSearch();
            Serch.DeptAccepted = true;
            // The search filters on both the security user and the employee, so the user code is
            // looked up from the employee code first.
            Serch.SrchUserId = securityUserRepository.GetSecurityUsersCode(employeeCode);
            Serch.SrchEmployeeId = employeeCode;
            Serch.SrchMainType = 0;
            // The request kind chooses which workflow requests are searched; publications use
            // PublicationProgress in the same position.
            Serch.SrchRequestType = (int)AcademicRequestRepeater.ResearchProgress;

            Serch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWorkFlowAcademicService.GetSearchResearchProfileRequestForProfile(Serch, researchProfileTypeCode);
            // AllowGet is needed because MVC's Json result refuses GET requests without it.
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Here the fallback assigns the nullable EmployeeCode directly, so a user with no code
        /// leaves employeeCode null; GetValueOrDefault below then passes 0 to the statistics call.
        /// </summary>
        public async Task<ActionResult> ResearchProfileRequestDetails(int id, int? employeeCode)
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewResearchProfileType))
            {
                return View(UnAuthorized);
            }
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode;

            // Statistics are merged into this details model, so it is fetched first.
            var ResearchProfileResponse = await _apiWorkFlowAcademicService.GetResearchProfileRequestDetails(id);

            // When no details come back, the statistics call is skipped and the partial receives
            // null.
            if (ResearchProfileResponse.Response != null)
            {
                var response = (await _apiWorkFlowAcademicService.GetPublicationsStatistics(employeeCode.GetValueOrDefault())).Response;

                // Guarantees a profile object exists, so the three totals below always have a
                // place to be written.
                ResearchProfileResponse.Response.AcademicResearchProfile = ResearchProfileResponse.Response.AcademicResearchProfile == null ? new AcademicResearchProfileModel() : ResearchProfileResponse.Response.AcademicResearchProfile;

                // A null statistics response gives zero totals; for example, a response with 4
                // journals and 2 conferences sets 4 and 2, while no response sets 0, 0 and 0.0.
                ResearchProfileResponse.Response.AcademicResearchProfile.TotalNoOfPublishedJournals = response?.TotalNoOfPublishedJournals ?? 0;
                ResearchProfileResponse.Response.AcademicResearchProfile.TotalNoOfPublishedConferences = response?.TotalNoOfPublishedConferences ?? 0;
                ResearchProfileResponse.Response.AcademicResearchProfile.TotalImpactTactors = response?.TotalImpactTactors ?? 0.0;
            }
            return PartialView("_ResearchProfileRequestDetails", ResearchProfileResponse.Response);
        }



        #endregion Researches

        #region PublicationTypes

        /// <summary>
        /// Same attribute-plus-explicit-check pattern as the research type list, with the
        /// publication privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewPublicationType })]
        public async Task<ActionResult> PublicationTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewPublicationType))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicPublicationType();
            return PartialView("_PublicationTypes", response.Response);
        }

        /// <summary>
        /// Besides the codes, this grid also receives the country list and the author-order lookup
        /// through ViewBag for the grid partial.
        /// </summary>
        public async Task<ActionResult> PublicationGraid(int id, int? employeeCode)
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewPublicationType))
            {
                return View(UnAuthorized);
            }
            // Same current-user fallback as the other grids; a user without a code yields 0.
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();

            ViewBag.PublicationTypeCode = id;
            ViewBag.EmployeeCode = employeeCode;

            CountryRepository countryRepository = new CountryRepository(ConnectionString, CurrentLanguage);
            ViewBag.Countries = countryRepository.GetCountries();

           // Only the Response member is stored, so a failed lookup leaves ViewBag.AuthorOrders
           // null.
           var AuthorOrders = await _apiWorkFlowAcademicService.GetAcademicAuthorOrder();
            ViewBag.AuthorOrders = AuthorOrders.Response;

            return PartialView("_PublicationGraid");
        }

        /// <summary>
        /// Same search construction as the research read, but for PublicationProgress requests
        /// filtered by publication type code.
        /// </summary>
        public async Task<ActionResult> PublicationRequest_Read([DataSourceRequest] DataSourceRequest request, int publicationTypeCode, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            RequestSearch Serch = new RequestSearch();
            Serch.DeptAccepted = true;
            Serch.SrchUserId = securityUserRepository.GetSecurityUsersCode(employeeCode);
            Serch.SrchEmployeeId = employeeCode;
            Serch.SrchMainType = 0;
            Serch.SrchRequestType = (int)AcademicRequestRepeater.PublicationProgress;

            Serch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);


            var response = await _apiWorkFlowAcademicService.GetSearchPublicationRequestForProfile(Serch, publicationTypeCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Marked for auditing but performs no CheckAuthorization call; it loads one publication
        /// request by id and renders it.
        /// </summary>
        [Audit]
        public async Task<ActionResult> PublicationRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetPublicationRequestDetails(id);
            return PartialView("_PublicationRequestDetails", response.Response);
        }

        #endregion PublicationTypes

        #region Scientific Activity Type

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewScientificActivityType })]
        public async Task<ActionResult> ScientificActivityTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewScientificActivityType))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicScientificActivityType();
            return PartialView("_ScientificActivityTypes", response.Response);
        }
        /// <summary>
        /// Unlike the research and publication grids, this grid action has no in-method
        /// authorization check.
        /// </summary>
        public async Task<ActionResult> ScientificActivityRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.ScientificActivityType = id;
            ViewBag.EmployeeCode = employeeCode;
            var response = await _apiWorkFlowAcademicService.GetAcademicBeneficiaryType();

            // A null beneficiary-type response becomes an empty list, so the grid partial always
            // receives a list.
            ViewBag.BeneficiaryTypeList = response.Response ?? new List<AcademicBeneficiaryTypeModel>();

            return PartialView("_ScientificActivityRequestGraid");
        }

        /// <summary>
        /// scientificActivityType is the id the grid action stored in
        /// ViewBag.ScientificActivityType and is passed through to the service as the type filter.
        /// </summary>
        public async Task<ActionResult> ScientificActivityRequest_Read([DataSourceRequest] DataSourceRequest request, int scientificActivityType, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            // The factory receives the user code, employee code, request kind and paging request
            // in that order; the later sections use the same call with their own request kind.
            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.SientifeActivityProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchScientificActivityRequestForProfile(Serch, scientificActivityType);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Audited, with no authorization check; fetches one scientific activity request by id.
        /// </summary>
        [Audit]
        public async Task<ActionResult> ScientificActivityRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetScientificActivityRequestDetails(id);
            return PartialView("_ScientificActivityRequestDetails", response.Response);
        }
        #endregion Scientific Activity Type


        #region Committee Type


        /// <summary>
        /// Committee type list, guarded by the committee privilege in both the attribute and the
        /// method body.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewCommitteeType })]
        public async Task<ActionResult> CommitteeTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewCommitteeType))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicCommitteeType();
            return PartialView("_CommitteeTypes", response.Response);
        }

        /// <summary>
        /// This grid has no current-user fallback, so a missing employeeCode reaches ViewBag as
        /// null.
        /// </summary>
        public ActionResult CommitteeRequestGraid(int id, int? employeeCode)
        {
            ViewBag.CommitteeType = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_CommitteeRequestGraid");
        }

        /// <summary>
        /// committeeType filters the approved CommitteeProgress requests of the given employee.
        /// </summary>
        public async Task<ActionResult> CommitteeRequest_Read([DataSourceRequest] DataSourceRequest request, int committeeType, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                (int)AcademicRequestRepeater.CommitteeProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchCommitteeRequestForProfile(Serch, committeeType);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Audited details view for a single committee request, loaded by request id.
        /// </summary>
        [Audit]
        public async Task<ActionResult> CommitteeRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetCommitteeRequestDetails(id);
            return PartialView("_CommitteeRequestDetails", response.Response);
        }


        #endregion Committee Type


        #region Professional Development And Community Service Type


        /// <summary>
        /// Loads the professional development and community service types, guarded by their
        /// privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewProfDevCommunityServiceType })]
        public async Task<ActionResult> ProfDevCommunityServiceTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewProfDevCommunityServiceType))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicProfDevCommServiceType();
            return PartialView("_ProfDevCommunityServiceTypes", response.Response);
        }

        /// <summary>
        /// Falls back to the signed-in user's code, or 0 when that user has none, before storing
        /// the codes for the grid.
        /// </summary>
        public ActionResult ProfDevCommunityServiceRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.ServiceType = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_ProfDevCommunityServiceRequestGraid");
        }

        /// <summary>
        /// serviceType is the code saved as ViewBag.ServiceType; the request kind is
        /// ProfDevCommunityServiceProgress.
        /// </summary>
        public async Task<ActionResult> ProfDevCommunityServiceRequest_Read([DataSourceRequest] DataSourceRequest request, int serviceType, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.ProfDevCommunityServiceProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchProfDevCommunityServiceRequestForProfile(Serch, serviceType);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Audited details view for one professional development or community service request.
        /// </summary>
        [Audit]
        public async Task<ActionResult> ProfDevCommunityServiceRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetProfDevCommunityServiceRequestDetails(id);
            return PartialView("_ProfDevCommunityServiceRequestDetails", response.Response);
        }


        #endregion Professional Development And Community Service Type


        #region Academic Award Type


        /// <summary>
        /// Award type list, guarded by the award privilege in both the attribute and the method
        /// body.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewAwardType })]
        public async Task<ActionResult> AwardTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewAwardType))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicAwardType();
            return PartialView("_AwardTypes", response.Response);
        }

        /// <summary>
        /// Stores the award type and the resolved employee code for the award grid partial.
        /// </summary>
        public ActionResult AwardRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.AwardType = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_AwardRequestGraid");
        }
        /// <summary>
        /// awardType narrows the approved AwardProgress requests of the employee.
        /// </summary>
        public async Task<ActionResult> AwardRequest_Read([DataSourceRequest] DataSourceRequest request, int awardType, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.AwardProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchAwardRequestForProfile(Serch, awardType);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Audited details view for a single award request.
        /// </summary>
        [Audit]
        public async Task<ActionResult> AwardRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetAwardRequestDetails(id);
            return PartialView("_AwardRequestDetails", response.Response);
        }

        #endregion Academic Award Type


        #region Sponser Fund Status


        /// <summary>
        /// Lists fund statuses rather than types; the chosen status code drives the sponsor grid.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewFundStatus })]
        public async Task<ActionResult> SponserFundStatus()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewFundStatus))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicFundStatus();
            return PartialView("_SponserFundStatus", response.Response);
        }


        /// <summary>
        /// The id here is a fund status code and is stored as ViewBag.FundStatus.
        /// </summary>
        public ActionResult SponserRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.FundStatus = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_SponserRequestGraid");
        }
        /// <summary>
        /// Searches SponserProgress requests and filters them by fundStatus.
        /// </summary>
        public async Task<ActionResult> SponserRequest_Read([DataSourceRequest] DataSourceRequest request, int fundStatus, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.SponserProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchSponserRequestForProfile(Serch, fundStatus);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Audited details view for one sponsor request.
        /// </summary>
        [Audit]
        public async Task<ActionResult> SponserRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetSponserRequestDetails(id);
            return PartialView("_SponserRequestDetails", response.Response);
        }

        #endregion Sponser Fund Status

        #region CoExtraCurricularActivity Type


        /// <summary>
        /// Loads curricular activity types under the curricular activity privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewCurricularActivityType })]
        public async Task<ActionResult> CoExtraCurricularActivityTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewCurricularActivityType))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityType();
            return PartialView("_CoExtraCurricularActivityTypes", response.Response);
        }

        /// <summary>
        /// Stores the curricular activity type code and the resolved employee code for the grid
        /// partial.
        /// </summary>
        public ActionResult CoExtraCurricularActivityRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.CurricularActivityTypeCode = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_CoExtraCurricularActivityRequestGraid");
        }

        /// <summary>
        /// Searches CoExtraCurricularActivityProgress requests for the employee, filtered by
        /// curricularActivityTypeCode.
        /// </summary>
        public async Task<ActionResult> CoExtraCurricularActivityRequest_Read([DataSourceRequest] DataSourceRequest request, int curricularActivityTypeCode, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.CoExtraCurricularActivityProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchCoExtraCurricularActivityRequestForProfile(Serch, curricularActivityTypeCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Audited details view for one co/extra-curricular activity request.
        /// </summary>
        [Audit]
        public async Task<ActionResult> CoExtraCurricularActivityRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetCoExtraCurricularActivityRequestDetails(id);
            return PartialView("_CoExtraCurricularActivityRequestDetail", response.Response);
        }

        #endregion CoExtraCurricularActivityType

        #region PGSupervision Type


        /// <summary>
        /// This section lists institutes instead of types; the institute code chosen here becomes
        /// the grid's filter.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewPGSupervision })]
        public async Task<ActionResult> PGSupervisionInstitutes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewPGSupervision))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicInstitute();
            return PartialView("_PGSupervisionInstitutes", response.Response);
        }
        /// <summary>
        /// The id is an institute code and is stored as ViewBag.InstituteCode.
        /// </summary>
        public ActionResult PGSupervisionRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.InstituteCode = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_PGSupervisionRequestGraid");
        }
        /// <summary>
        /// Searches PGSupervisionProgress requests for the employee, filtered by instituteCode.
        /// </summary>
        public async Task<ActionResult> PGSupervisionRequest_Read([DataSourceRequest] DataSourceRequest request, int instituteCode, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.PGSupervisionProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchPGSupervisionRequestForProfile(Serch, instituteCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [Audit]
        public async Task<ActionResult> PGSupervisionRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetPGSupervisionRequestDetails(id);
            
            // Each linked publication gets its PublicationCode copied into MasterRequestCode, so
            // code 77 also becomes MasterRequestCode 77; a null publication list skips this step.
            if(response.Response.AcademicPgsupervision.PgsupervisionPublications != null)
            {
                response.Response.AcademicPgsupervision.PgsupervisionPublications.ForEach(p =>
                {
                    p.MasterRequestCode = p.PublicationCode;
                });
            }
            return PartialView("_PGSupervisionRequestDetails", response.Response);
        }

        #endregion PGSupervisionType

        #region StructInstCapBuildExpansionActivity Type


        /// <summary>
        /// Loads the activity types for structural, institutional and capacity-building expansion
        /// activities under their privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.ViewStructInstCapBuildExpansionActivity })]
        public async Task<ActionResult> StructInstCapBuildExpansionActivityTypes()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeEnum.ViewStructInstCapBuildExpansionActivity))
            {
                return View(UnAuthorized);
            }
            var response = await _apiWorkFlowAcademicService.GetAcademicActivityType();
            return PartialView("_StructInstCapBuildExpansionActivityTypes", response.Response);
        }

        /// <summary>
        /// Stores the activity type code and the resolved employee code for this section's grid.
        /// </summary>
        public ActionResult StructInstCapBuildExpansionRequestGraid(int id, int? employeeCode)
        {
            if (!employeeCode.HasValue)
                employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            ViewBag.ActivityTypeCode = id;
            ViewBag.EmployeeCode = employeeCode;
            return PartialView("_StructInstCapBuildExpansionRequestGraid");
        }

        /// <summary>
        /// Searches StructInstCapBuildExpansionProgress requests for the employee, filtered by
        /// activityTypeCode.
        /// </summary>
        public async Task<ActionResult> StructInstCapBuildExpansionRequest_Read([DataSourceRequest] DataSourceRequest request, int activityTypeCode, int employeeCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            var Serch = RequestSearch.CreateSerchToGetApprovedRequestForEmp(securityUserRepository.GetSecurityUsersCode(employeeCode), employeeCode,
                   (int)AcademicRequestRepeater.StructInstCapBuildExpansionProgress, ConvertDataSourceRequestToPagingRequest(request));

            var response = await _apiWorkFlowAcademicService.GetSearchStructInstCapBuildExpansionRequestForProfile(Serch, activityTypeCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Audited details view for one structural or capacity-building expansion request.
        /// </summary>
        [Audit]
        public async Task<ActionResult> StructInstCapBuildExpansionRequestDetails(int id)
        {
            var response = await _apiWorkFlowAcademicService.GetStructInstCapBuildExpansionRequestDetails(id);
            return PartialView("_StructInstCapBuildExpansionRequestDetails", response.Response);
        }

        #endregion StructInstCapBuildExpansionActivity Type
    }
}
