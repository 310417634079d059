using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.Personal;
using Telerik.Reporting;

namespace ERPWeb.Areas.WorkFlow
{
    /// <summary>
    /// هذا الملف هو عبارة عن خدمة توفر جميع إجراءات جلب وإرسال وتحديث البيانات لواجهة برمجة التطبيقات الخاصة
    /// بالمعاملات في نظام إدارة الموارد البشرية. يحتوي الكود على دوال متعددة للتعامل مع طلبات تذاكر الطيران
    /// (AirTicket) وتوكيل الإقامة (Residence) وطلبات قوة العمل (Task Force) وطلبات توظيف المرشحين
    /// (Hire Candidate). تتضمن العمليات إضافة، تحديث، حذف، واسترجاع البيانات سواء بالتفصيل أو البحث بالمعايير.
    /// </summary>
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region AirTicketRequest

        /// <summary>
        /// يسترجع طلب تذكرة طيران بواسطة المفتاح الأساسي.
        /// </summary>
        /// <param name="key">معرف الطلب الفريد</param>
        public async Task<WebApiResponse<AirTicketRequestModel>> GetAirTicketRequest(object key)
        {
            // Every call in this class resolves the base address afresh from the signed-in user's
            // client with the HRWorkFlow key, so each request goes to the workflow service
            // configured for that user's client. Nothing is cached between calls. The key is
            // handed to the integration manager as an object, so any value the route accepts can
            // be passed.
            return await _integrationManager.Get<AirTicketRequestModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest",
                key: key);
        }

        /// <summary>
        /// يسترجع عرض تذكرة طيران بناءً على معرف العرض.
        /// </summary>
        /// <param name="id">معرف عرض تذكرة الطيران</param>
        public async Task<WebApiResponse<AirTicketOfferModel>> GetAirTicketOffer(int id)
        {
            // The offer is read through the signature controller, AirTicketRequestSignature, not
            // through AirTicketRequest.
            return await _integrationManager.Get<AirTicketOfferModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetAirTicketOffer",
                key: id);
        }

        /// <summary>
        /// يسترجع تفاصيل عرض تذكرة طيران بواسطة المعرف.
        /// </summary>
        /// <param name="id">المعرف</param>
        public async Task<WebApiResponse<AirTicketOfferModel>> GetAirTicketOfferDetails(int id)
        {
            // Same signature controller as GetAirTicketOffer, but the AirTicketOfferGetDetails
            // route, so the two can return different contents in the same model type.
            return await _integrationManager.Get<AirTicketOfferModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/AirTicketOfferGetDetails",
                key: id);
        }

        /// <summary>
        /// يحفظ طلب تذكرة طيران جديد.
        /// </summary>
        /// <param name="model">نموذج طلب تذكرة الطيران</param>
        public async Task<WebApiResponse<AirTicketRequestModel>> AddAirTicketRequest(AirTicketRequestModel model)
        {
            // The POST returns the same model type it sends, so the caller can read back the
            // values the service filled in.
            return await _integrationManager.Post<AirTicketRequestModel, AirTicketRequestModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest",
                model: model);
        }

        /// <summary>
        /// يعدل طلب تذكرة طيران موجود.
        /// </summary>
        /// <param name="model">نموذج طلب التذكرة المعدل</param>
        /// <param name="ke">المفتاح الأساسي الخاص بالقابل للتعديل</param>
        public async Task<WebApiResponse<AirTicketRequestModel>> EditAirTicketRequest(AirTicketRequestModel model, object ke)
        {
            // The key on the PUT is read from model.AirTicketRequestCode, not taken from the
            // second argument. The model must therefore carry the code of the request being
            // edited, or the update goes to whatever code the model holds.
            return await _integrationManager.Put<AirTicketRequestModel, AirTicketRequestModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest",
                model: model,
                key: model.AirTicketRequestCode);
        }

        /// <summary>
        /// يحذف طلب تذكرة طيران بواسطة المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<bool>> RemoveAirTicketRequest(object key)
        {
            // A delete by key that only reports a bool. The removed record is not returned.
            return await _integrationManager.Delete<bool>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest",
                key: key);
        }

        /// <summary>
        /// يسترجع تفاصيل طلب تذكرة طيران بواسطة معرف الطلب.
        /// </summary>
        /// <param name="id">معرف الطلب</param>
        public async Task<WebApiResponse<AirTicketRequestModel>> GetAirTicketRequestDetails(int id)
        {
            // The GetDetails route gives a different view than the plain GET by key, even though
            // both return AirTicketRequestModel.
            return await _integrationManager.Get<AirTicketRequestModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest/GetDetails",
                key: id);
        }

        /// <summary>
        /// يسترجع قائمة الإجازات والموظفين المستحقين لتذاكر الطيران بناءً على معايير البحث.
        /// </summary>
        /// <param name="searchModel">كائن البحث الذي يحتوي على معايير البحث</param>
        public async Task<WebApiResponse<CustomVacationAndAirlineModel>> GetVacationsAndAirlineEmplyee(
            RequestSearch searchModel)
        {
            // A search is sent as a POST so the whole RequestSearch object can travel in the body
            // rather than in the URL.
            return await _integrationManager.Post<RequestSearch, CustomVacationAndAirlineModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest/GetVacationsAndAirlineEmplyee",
                model: searchModel);
        }

        /// <summary>
        /// يحدد ما إذا كان الموظف مستحقاً لتذكرة طيران بناءً على رقم الموظف.
        /// </summary>
        /// <param name="employeeCode">رقم الموظف</param>
        public async Task<WebApiResponse<int?>> GetAirlineEmployee(int employeeCode)
        {
            // The result is a nullable int, so the service can answer with no value at all.
            // Callers must handle null as a possible result as well as a number.
            return await _integrationManager.Get<int?>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest/GetAirlineEmployee",
                key: employeeCode);
        }

        /// <summary>
        /// يسترجع طلب تذكرة طيران بدون بيانات التوقيعات بواسطة المعرف.
        /// </summary>
        /// <param name="key">المفتاح الأساسي</param>
        public async Task<WebApiResponse<AirTicketRequestModel>> GetAirTicketRequestWithOutSigById(object key)
        {
            // The WithOutSig route returns the request without its signature data.
            return await _integrationManager.Get<AirTicketRequestModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest/GetWithOutSigById",
                key: key);
        }

        /// <summary>
        /// يسترجع عدد التذاكر المستهلكة للموظف خلال فترة زمنية محددة.
        /// </summary>
        /// <param name="employeeCode">رقم الموظف</param>
        /// <param name="currentDate">التاريخ الحالي</param>
        public async Task<WebApiResponse<SaveAirTicketModel>> GetConsumedAirTicketRequest(
            int employeeCode, DateTime currentDate)
        {
            // The date is turned into text with the shared _dateTimeFormat before it is sent, so
            // the service receives one fixed layout. Changing that format changes what the service
            // must parse for ticketFromDate.
            var ticketFromDate = currentDate.ToString(_dateTimeFormat);

            // The dictionary keys become the query parameter names. They must match the service's
            // parameter names exactly, including case, or the values will not bind.
            var param = new Dictionary<string, object>
            {
                {"employeeCode", employeeCode},
                {"ticketFromDate", ticketFromDate}
            };

            // This call sends named query parameters instead of a single key. That is why the
            // employee code and the date travel together in one dictionary.
            return await _integrationManager.Get<SaveAirTicketModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest/GetConsumedAirTicketRequest",
                parameters: param);
        }

        /// <summary>
        /// يسترجع تفاصيل مخصصة لطلب تذكرة طيران.
        /// </summary>
        /// <param name="airTicketRequestCode">رقم طلب تذكرة الطيران</param>
        public async Task<WebApiResponse<AirTicketRequestDetails>> GetAirTicketRequestCustom(int airTicketRequestCode)
        {
            // The custom details come from the signature controller in their own
            // AirTicketRequestDetails type, looked up by the request code.
            return await _integrationManager.Get<AirTicketRequestDetails>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetAirTicketRequestCustomDetails",
                key: airTicketRequestCode);
        }

        /// <summary>
        /// يلغي طلب تذكرة طيران بناءً على نموذج الطلب.
        /// </summary>
        /// <param name="model">نموذج طلب تذكرة الطيران</param>
        public async Task<WebApiResponse<List<EmployeeModel>>> CancelAirTicketRequest(AirTicketRequestModel model)
        {
            // A cancel is sent as a POST of the full model. Unlike the delete, it returns a list
            // of EmployeeModel instead of a bool.
            return await _integrationManager.Post<AirTicketRequestModel, List<EmployeeModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequest/CancelRequest",
                model: model);
        }

        #endregion

        #region AirTicketRequestSignature

        /// <summary>
        /// يسترجع قائمة العروض المتعلقة بطلب تذكرة طيران معين.
        /// </summary>
        /// <param name="id">معرف طلب تذكرة الطيران</param>
        public async Task<WebApiResponse<List<AirTicketOfferModel>>> GetAirTicketOfferByAirTicketRequestCode(int id)
        {
            // Lists every offer tied to one air ticket request, looked up by the request's code.
            return await _integrationManager.Get<List<AirTicketOfferModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetAirTicketOfferByAirTicketRequestCode",
                key: id);
        }

        /// <summary>
        /// يسترجع قائمة توقيعات طلبات تذاكر الطيران مع نظام تقسيم الصفحات بناءً على معايير البحث.
        /// </summary>
        /// <param name="searchModel">كائن البحث الذي يحتوي على معايير البحث</param>
        public async Task<WebApiResponse<PagingResult<AirTicketRequestSignatureGridModel>>>
            GetAirTicketRequestSignaturesByUser(RequestSearch searchModel)
        {
            // Paged results: the paging fields in searchModel decide which slice of signatures
            // comes back in the PagingResult.
            return await _integrationManager.Post<RequestSearch, PagingResult<AirTicketRequestSignatureGridModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetRequestSignaturesByUser",
                model: searchModel);
        }

        /// <summary>
        /// يحفظ توقيع على طلب تذكرة طيران.
        /// </summary>
        /// <param name="Model">نموذج توقيع طلب تذكرة الطيران</param>
        public async Task<WebApiResponse<int>> SaveAirTicketRequestSignature(
            AirTicketRequestSignatureModel Model)
        {
            // Saving a signature returns an int from the service, not the saved model.
            return await _integrationManager.Post<AirTicketRequestSignatureModel, int>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/SaveSignature",
                model: Model);
        }

        /// <summary>
        /// يسترجع تفاصيل توقيع طلب تذكرة طيران بواسطة المعرف الخاص بالتوقيع.
        /// </summary>
        /// <param name="id">المعرف</param>
        public async Task<WebApiResponse<AirTicketRequestSignatureModel>> GetAirTicketRequestSignaturesById(
            int id)
        {
            // Looks up a single signature by its own id, not by the request id.
            return await _integrationManager.Get<AirTicketRequestSignatureModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetSignatureById",
                key: id);
        }

        /// <summary>
        /// يسترجع جميع توقيعات طلب تذكرة طيران بواسطة معرف الطلب.
        /// </summary>
        /// <param name="id">معرف الطلب</param>
        public async Task<WebApiResponse<List<AirTicketRequestSignatureModel>>>
            GetAirTicketRequestSignatures(int id)
        {
            // Lists all signatures for one request, looked up by the request id.
            return await _integrationManager.Get<List<AirTicketRequestSignatureModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetAirTicketRequestSignature",
                key: id);
        }

        /// <summary>
        /// يحفظ عرض تذكرة طيران.
        /// </summary>
        /// <param name="model">نموذج عرض تذكرة الطيران</param>
        public async Task<WebApiResponse<AirTicketOfferModel>> AddAirTicketOffer(AirTicketOfferModel model)
        {
            // The offer is saved through SaveAirTicketOffer on the signature controller, and the
            // stored offer is returned.
            return await _integrationManager.Post<AirTicketOfferModel, AirTicketOfferModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/SaveAirTicketOffer",
                model: model);
        }

        /// <summary>
        /// يعدل عرض تذكرة طيران موجود.
        /// </summary>
        /// <param name="model">نموذج عرض تذكرة الطيران المعدل</param>
        /// <param name="key">المفتاح الأساسي الخاص بالقابل للتعديل</param>
        public async Task<WebApiResponse<AirTicketOfferModel>> EditAirTicketOffer(
            AirTicketOfferModel model, object key)
        {
            // Unlike the request edits, the key for this PUT comes from the caller's key argument.
            // The model and the key must refer to the same offer.
            return await _integrationManager.Put<AirTicketOfferModel, AirTicketOfferModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/EditAirTicketOffer",
                model: model,
                key: key);
        }

        /// <summary>
        /// يحذف عرض تذكرة طيران بواسطة معرفه.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للعرض</param>
        public async Task<WebApiResponse<bool>> RemoveAirTicketOffer(object key)
        {
            // Removes an offer through its own DeleteAirTicketOffer route, not the base
            // AirTicketRequest path.
            return await _integrationManager.Delete<bool>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/DeleteAirTicketOffer",
                key: key);
        }

        /// <summary>
        /// يضيف توصية بشأن عرض تذكرة طيران.
        /// </summary>
        /// <param name="airTicketOfferCode">معرف عرض تذكرة الطيران</param>
        /// <param name="isRecommended">حالة التوصية</param>
        public async Task<WebApiResponse<bool>> AddAirTicketRecomment(int airTicketOfferCode, bool isRecommended)
        {
            // This dictionary is posted as the request body. Its two key names must match what
            // AirTicketOfferRecommend expects.
            var model = new Dictionary<string, object>
            {
                {"airTicketOfferCode", airTicketOfferCode},
                {"isRecommended", isRecommended}
            };

            // The response is only a bool. A caller can tell success from failure, but gets no
            // updated offer back.
            return await _integrationManager.Post<bool>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/AirTicketOfferRecommend",
                model: model);
        }

        /// <summary>
        /// يضيف تحديد عرض تذكرة طيران محدد.
        /// </summary>
        /// <param name="airTicketOfferCode">معرف عرض تذكرة الطيران</param>
        public async Task<WebApiResponse<bool>> AddAirTicketOfferSelected(int airTicketOfferCode)
        {
            // This is a body with a single field. The key name must match what
            // AirTicketOfferSelect expects.
            var model = new Dictionary<string, object>
            {
                {"airTicketOfferCode", airTicketOfferCode}
            };

            return await _integrationManager.Post<bool>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/AirTicketOfferSelect",
                model: model);
        }

        /// <summary>
        /// يسترجع تاريخ طلب تذكرة الطيران بناءً على معايير البحث.
        /// </summary>
        /// <param name="searchModel">كائن البحث الذي يحتوي على معايير البحث</param>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetAirTicketRequestHistory(
            RequestSearch searchModel)
        {
            // The history comes back as an unpaged IList built from the posted search criteria.
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "AirTicketRequestSignature/GetRequestHistory",
                model: searchModel);
        }

        #endregion

        #region ResidenceRequest

        /// <summary>
        /// يتيح تعديل رقم الدفع لطلب الإقامة.
        /// </summary>
        /// <param name="requestId">معرف الطلب</param>
        /// <param name="paymentNo">رقم الدفع الجديد</param>
        public async Task<WebApiResponse<bool>> ChangeResidenceRequestPaymentNo(int requestId, string paymentNo)
        {
            // The request id and the new payment number are sent as query parameters. The payment
            // number stays a string all the way to the service.
            var param = new Dictionary<string, object>
            {
                {"requestId", requestId},
                {"paymentNo", paymentNo}
            };
            // This change is made with a GET carrying query parameters, not a PUT with a body. The
            // service route has to be reached the same way, so changing the verb here alone would
            // break the call.
            return await _integrationManager.Get<bool>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/ChangeResidenceRequestPaymentNo",
                parameters: param);
        }

        /// <summary>
        /// يسترجع قائمة طلبات الإقامة مرتبة مع نظام تقسيم الصفحات بناءً على معايير البحث.
        /// </summary>
        /// <param name="searchModel">كائن البحث الذي يحتوي على معايير البحث</param>
        public async Task<WebApiResponse<PagingResult<ResidenceRequestOutPutGridModel>>>
            GetSearchResidenceRequest(RequestSearch searchModel)
        {
            // Paged search of residence requests. The page and filter values are taken from the
            // posted searchModel.
            return await _integrationManager.Post<RequestSearch, PagingResult<ResidenceRequestOutPutGridModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/SearchResidenceRequest",
                model: searchModel);
        }

        /// <summary>
        /// يسترجع قائمة الموظفين المستفيدين من الإقامة بناءً على معايير البحث.
        /// </summary>
        /// <param name="search">معايير البحث</param>
        public async Task<WebApiResponse<List<ApiResidenceRequestViewModel>>> SearchEmployeeResidence(
            SearchEmployeeResidenceModel search)
        {
            // The search criteria are posted in the body. The result is a plain list with no
            // paging, so every matching employee is returned in one response.
            return await _integrationManager.Post<SearchEmployeeResidenceModel, List<ApiResidenceRequestViewModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/GetEmployeeByDivisionAndResidenceType",
                model: search);
        }

        /// <summary>
        /// يسترجع طلب الإقامة بناءً على معرف الطلب.
        /// </summary>
        /// <param name="id">معرف الطلب</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetResidenceRequest(object id)
        {
            // Residence, task force and hire candidate requests all use ApiMasterRequestsModel.
            // They are told apart only by the route path.
            return await _integrationManager
                .Get<ApiMasterRequestsModel>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "ResidenceRequest", key: id);
        }

        /// <summary>
        /// يضيف طلب إقامة جديد.
        /// </summary>
        /// <param name="model">نموذج طلب الإقامة</param>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddResidenceRequest(
            ApiMasterRequestsModel model)
        {
            // Add and edit both return a MasterRequestPostResponseModel, not the request model
            // itself.
            return await _integrationManager
                .Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "ResidenceRequest", model: model);
        }

        /// <summary>
        /// يعدل طلب إقامة موجود.
        /// </summary>
        /// <param name="model">نموذج طلب الإقامة المعدل</param>
        /// <param name="key">المفتاح الأساسي الخاص بالقابل للتعديل</param>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditResidenceRequest(
            ApiMasterRequestsModel model, object key)
        {
            // The PUT key is read from model.MasterRequestCode, so the model must already hold the
            // code of the residence request being edited.
            return await _integrationManager
                .Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "ResidenceRequest", model: model, key: model.MasterRequestCode);
        }

        /// <summary>
        /// يسترجع طلب الإقامة بدون بيانات التوقيعات بواسطة المعرف.
        /// </summary>
        /// <param name="key">المفتاح الأساسي</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetResidenceRequestWithOutSigById(object key)
        {
            // The WithOutSig route returns the residence request without its signature data.
            return await _integrationManager
                .Get<ApiMasterRequestsModel>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "ResidenceRequest/GetWithOutSigById", key: key);
        }

        /// <summary>
        /// يحذف طلب إقامة بواسطة المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<bool>> RemoveResidenceRequest(object key)
        {
            // A delete by key on the ResidenceRequest route. Only a bool comes back.
            return await _integrationManager
                .Delete<bool>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "ResidenceRequest", key: key);
        }

        /// <summary>
        /// يسترجع تفاصيل طلب الإقامة بواسطة معرف الطلب.
        /// </summary>
        /// <param name="id">معرف الطلب</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetResidenceRequestDetails(int id)
        {
            // The GetDetails route gives a view separate from the plain GET by key.
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/GetDetails",
                key: id);
        }

        /// <summary>
        /// يسترجع أنواع الإقامة وأنواع الطلبات المرتبطة بالطلب المحدد.
        /// </summary>
        /// <param name="requestId">معرف الطلب</param>
        public async Task<WebApiResponse<ApiResidenceTypesAndRequestTypeModel>> GetResidenseTypesAndRequestType(
            int requestId)
        {
            // The request id goes as a named query parameter, not as a path key. The route expects
            // it under the name requestId.
            var param = new Dictionary<string, object>
            {
                {"requestId", requestId}
            };

            // Returns residence types and request types together in one model for the given
            // request.
            return await _integrationManager.Get<ApiResidenceTypesAndRequestTypeModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/GetResidenceTypeAndRequestPrints",
                parameters: param);
        }

        /// <summary>
        /// يسترجع جميع أنواع رسوم الإقامة.
        /// </summary>
        public async Task<WebApiResponse<List<TypeResidencyFeesModel>>> GetResidenseTypeFees()
        {
            // Takes no parameters, so the full list of fee types comes back in a single call.
            return await _integrationManager.Get<List<TypeResidencyFeesModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/GetTypeResidencyFees");
        }

        /// <summary>
        /// يسترجع قائمة بالجنسيات وكيانات الإقامة والمعلومات المرتبطة بها.
        /// </summary>
        public async Task<WebApiResponse<ApiResidencyFeesNationalitiesEstablishmentModel>>
            GetResidencyFeesNationalitiesEstablishmentModel()
        {
            // Takes no parameters. Nationalities, establishments and fee data are returned
            // together in one model.
            return await _integrationManager.Get<ApiResidencyFeesNationalitiesEstablishmentModel>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "ResidenceRequest/ResidencyFeesNationalitiesEstablishment");
        }

        #endregion

        #region TaskForceRequest

        /// <summary>
        /// يسترجع قائمة بالطلبات المرتبطة بالقوة العاملة مرتبة مع نظام تقسيم الصفحات بناءً على معايير البحث.
        /// </summary>
        /// <param name="searchModel">كائن البحث الذي يحتوي على معايير البحث</param>
        /// <returns>قائمة بالطلبات مرتبة مع تقسيم الصفحات</returns>
        public async Task<WebApiResponse<PagingResult<TaskForceRequestOutPutGridModel>>>
            GetSearchTaskForceRequest(RequestSearch searchModel)
        {
            // Paged search of task force requests. The paging values travel inside the posted
            // searchModel.
            return await _integrationManager
                .Post<RequestSearch, PagingResult<TaskForceRequestOutPutGridModel>>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest/SearchTaskForceRequest", model: searchModel);
        }

        /// <summary>
        /// يسترجع طلب القوة العاملة بناءً على المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTaskForceRequest(object key)
        {
            // Same master model as residence requests, read from the TaskForceRequest route.
            return await _integrationManager
                .Get<ApiMasterRequestsModel>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest", key: key);
        }

        /// <summary>
        /// يضيف طلب قوة عاملة جديد.
        /// </summary>
        /// <param name="model">نموذج طلب القوة العاملة</param>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddTaskForceRequest(
            ApiMasterRequestsModel model)
        {
            // Posts a new task force request and returns the service's response model.
            return await _integrationManager
                .Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest", model: model);
        }

        /// <summary>
        /// يعدل طلب قوة عاملة موجود.
        /// </summary>
        /// <param name="model">نموذج طلب القوة العاملة المعدل</param>
        /// <param name="ke">المفتاح الأساسي الخاص بالقابل للتعديل</param>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditTaskForceRequest(
            ApiMasterRequestsModel model, object ke)
        {
            // The PUT key is read from model.MasterRequestCode, so the model must already hold the
            // code of the task force request being edited.
            return await _integrationManager
                .Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest", model: model, key: model.MasterRequestCode);
        }

        /// <summary>
        /// يحذف طلب قوة عاملة بواسطة المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<bool>> RemoveTaskForceRequest(object key)
        {
            // A delete by key on the TaskForceRequest route. Only a bool comes back.
            return await _integrationManager
                .Delete<bool>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest", key: key);
        }

        /// <summary>
        /// يسترجع تفاصيل طلب القوة العاملة بواسطة معرف الطلب.
        /// </summary>
        /// <param name="id">معرف الطلب</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTaskForceRequestDetails(int id)
        {
            // The GetDetails route for task force requests, separate from the plain GET by key.
            return await _integrationManager
                .Get<ApiMasterRequestsModel>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest/GetDetails", key: id);
        }

        /// <summary>
        /// يسترجع طلب القوة العاملة بدون بيانات التوقيعات بناءً على المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetTaskForceWithOutSigById(object key)
        {
            // Returns the task force request without its signature data.
            return await _integrationManager
                .Get<ApiMasterRequestsModel>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "TaskForceRequest/GetWithOutSigById", key: key);
        }

        /// <summary>
        /// يسترجع قائمة بالتوجيهات المتعلقة بالقوة العاملة.
        /// </summary>
        public async Task<WebApiResponse<List<TaskForceDirectionModel>>> GetTaskForceDirections()
        {
            // Takes no parameters and returns the whole list of directions.
            return await _integrationManager.Get<List<TaskForceDirectionModel>>(
                api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                path: "TaskForceRequest/GetTaskForceDirections");
        }

        #endregion

        #region HireCandidateRequest

        /// <summary>
        /// يسترجع قائمة بطلبات توظيف المرشحين مرتبة مع نظام تقسيم الصفحات بناءً على معايير البحث.
        /// </summary>
        /// <param name="searchModel">كائن البحث الذي يحتوي على معايير البحث</param>
        /// <returns>قائمة بالطلبات مرتبة مع تقسيم الصفحات</returns>
        public async Task<WebApiResponse<PagingResult<HireCandidateRequestOutPutGridModel>>>
            GetSearchHireCandidateRequest(RequestSearch searchModel)
        {
            // Paged search of hire candidate requests. The paging values travel inside the posted
            // searchModel.
            return await _integrationManager
                .Post<RequestSearch, PagingResult<HireCandidateRequestOutPutGridModel>>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "HireCandidateRequest/SearchHireCandidateRequest", model: searchModel);
        }

        /// <summary>
        /// يسترجع طلب توظيف مرشح بناءً على المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetHireCandidateRequest(object key)
        {
            // Same master model, read from the HireCandidateRequest route.
            return await _integrationManager
                .Get<ApiMasterRequestsModel>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "HireCandidateRequest", key: key);
        }

        /// <summary>
        /// يسترجع رموز الأقسام بناءً على رمز طلب الموظفين الجدد.
        /// </summary>
        /// <param name="newEmployeesRequestCode">رمز طلب الموظفين الجدد</param>
        public async Task<WebApiResponse<string>> GetSectionCodeByNewEmployeesRequestCode(int newEmployeesRequestCode)
        {
            // The section codes come back as a single string, not as a list.
            return await _integrationManager
                .Get<string>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "HireCandidateRequest/GetSectionCodeByNewEmployeesRequestCode",
                    key: newEmployeesRequestCode);
        }

        /// <summary>
        /// يضيف طلب توظيف مرشح جديد.
        /// </summary>
        /// <param name="model">نموذج طلب توظيف المرشح</param>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddHireCandidateRequest(
            ApiMasterRequestsModel model)
        {
            // Posts a new hire candidate request and returns the service's response model.
            return await _integrationManager
                .Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "HireCandidateRequest", model: model);
        }

        /// <summary>
        /// يعدل طلب توظيف مرشح موجود.
        /// </summary>
        /// <param name="model">نموذج طلب توظيف المرشح المعدل</param>
        /// <param name="ke">المفتاح الأساسي الخاص بالقابل للتعديل</param>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditHireCandidateRequest(
            ApiMasterRequestsModel model, object ke)
        {
            // The PUT key is read from model.MasterRequestCode, so the model must already hold the
            // code of the hire candidate request being edited.
            return await _integrationManager
                .Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
                    api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "HireCandidateRequest", model: model, key: model.MasterRequestCode);
        }

        /// <summary>
        /// يحذف طلب توظيف مرشح بواسطة المفتاح الأساسي.
        /// </summary>
        /// <param name="key">المفتاح الأساسي للطلب</param>
        public async Task<WebApiResponse<bool>> RemoveHireCandidateRequest(object key)
        {
            // A delete by key on the HireCandidateRequest route. Only a bool comes back.
            return await _integrationManager
                .Delete<bool>(api: CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.HRWorkFlow),
                    path: "HireCandidateRequest", key: key);
        }

        #endregion
    }
}
