/*
 * Wraps calls to a remote attendance Web API behind async methods that return the API's
 * WebApiResponse wrapper. Every method first resolves the base API for the signed-in user's client
 * through CommonHelper.CurrentUser at call time, then hands a relative route, plus any key, query
 * parameters or body, to the injected integration manager. Holidays-map calls go to the
 * WebAppAttendance API, while Wi-Fi network and finger-area project calls go to the
 * WebtimeAppAttendance API. No state is kept between calls beyond the injected manager, so the
 * methods can be called in any order.
 */
using Models.Attendance;
using Models.Base;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using System.Collections.Generic;
using System.Threading.Tasks;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Attendance.Services
{
    /// <summary>
    /// Each region maps one resource route to get, search, add, edit and remove operations, so a
    /// new resource can follow the same pattern with its own route and API key.
    /// </summary>
    public class ApiAttendanceService : IApiAttendanceService
    {
        /// <summary>
        /// Assigned once by the constructor and shared by every call; the class does no HTTP work
        /// itself.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        public ApiAttendanceService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region HolidaysMap

        public async Task<WebApiResponse<IList<HolidaysMapModel>>> GetHolidaysMap()
        {
            // Without a key or parameters, this reads the whole HolidaysMap collection from the
            // route root.
            return await _integrationManager.Get<IList<HolidaysMapModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "HolidaysMap");

        }
        /// <summary>
        /// Builds a query from the search model and sends it to the dedicated search route rather
        /// than the route root.
        /// </summary>
        public async Task<WebApiResponse<IList<HolidaysMapModel>>> GetHolidaysMap(SearchAttendance searchModel)
        {
            // Both dates start as null, so an unset search date is still sent under its parameter
            // name, with a null value.
            string fromDate = null, toDate = null;
            if (searchModel.SrchFromDate.HasValue)
                fromDate = searchModel.SrchFromDate.Value.ToString("MM/dd/yyyy HH:mm:ss");
            if (searchModel.SrchToDate.HasValue)
                toDate = searchModel.SrchToDate.Value.ToString("MM/dd/yyyy HH:mm:ss");
            // Parameter names must match what the search route expects; religion, nationality and
            // year are passed through unchanged, including nulls.
            Dictionary<string, object> parm = new Dictionary<string, object>()
                {
                    {"fromDate",fromDate},
                    {"toDate",toDate},
                    {"religionCode",searchModel.SrchReligionCode},
                    {"nationalityCode",searchModel.SrchNationalityCode},
                    {"year",searchModel.SrchYear}
                };
            return await _integrationManager.Get<IList<HolidaysMapModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "HolidaysMap/GetHolidaysMapSearch", parm);

        }
        public async Task<WebApiResponse<HolidaysMapModel>> GetHolidaysMap(object key)
        {
            // The key is passed as given, so its type and format must match what the HolidaysMap
            // route accepts.
            return await _integrationManager.Get<HolidaysMapModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "HolidaysMap", key);

        }
        /// <summary>
        /// Sends the whole list in one request to the list-add route and expects the saved list
        /// back.
        /// </summary>
        public async Task<WebApiResponse<List<HolidaysMapModel>>> AddHolidaysMap(List<HolidaysMapModel> model)
        {
            return await _integrationManager.Post<List<HolidaysMapModel>, List<HolidaysMapModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "HolidaysMap/AddHolidaysMapList", model);
        }

        public async Task<WebApiResponse<HolidaysMapModel>> EditHolidaysMap(HolidaysMapModel model, object key)
        {
            // The identifier sent with the update comes from model.HolidaysMapCode, so the model
            // must already carry the code of the record being edited.
            return await _integrationManager.Put<HolidaysMapModel, HolidaysMapModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "HolidaysMap", model, model.HolidaysMapCode);
        }
        public async Task<WebApiResponse<bool>> RemoveHolidaysMap(object key)
        {
            // The bool result is the remote API's answer inside the response wrapper.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "HolidaysMap", key);
        }
        #endregion


        #region WifiNetwork
        public async Task<WebApiResponse<WifiNetworkModel>> GetWifiNetwork(object key)
        {
            // From here on, calls target the WebtimeAppAttendance API instead of WebAppAttendance.
            return await _integrationManager.Get<WifiNetworkModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "WifiNetwork", key);
        }
        public async Task<WebApiResponse<List<WifiNetworkModel>>> GetWifiNetwork_Read(QuickSearchModel search)
        {
            // Search criteria travel as a POST body rather than query parameters, so this read
            // uses Post.
            return await _integrationManager.Post<QuickSearchModel, List<WifiNetworkModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "WifiNetwork/GetWifiNetworkSearch",search);
        }
        public async Task<WebApiResponse<WifiNetworkModel>> AddWifiNetwork(WifiNetworkModel model)
        {
            return await _integrationManager.Post<WifiNetworkModel, WifiNetworkModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "WifiNetwork", model);
        }

        public async Task<WebApiResponse<WifiNetworkModel>> EditWifiNetwork(WifiNetworkModel model, object key)
        {
            // As with holidays maps, the update identifier is taken from model.WifiNetworkCode.
            return await _integrationManager.Put<WifiNetworkModel, WifiNetworkModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "WifiNetwork", model, model.WifiNetworkCode);
        }
        public async Task<WebApiResponse<bool>> RemoveWifiNetwork(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "WifiNetwork", key);
        }
        #endregion

        #region FingerAreaProject
        public async Task<WebApiResponse<FingerAreaProjectsModel>> GetFingerAreaProjects(object key)
        {
            return await _integrationManager.Get<FingerAreaProjectsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject", key);
        }
        public async Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetAllFingerAreaProjectsByFingerAreaCode(int fingerAreaCode)
        {
            // The finger-area code is sent as the single query parameter that the route filters
            // on.
            var parm = new Dictionary<string, dynamic>()
            {
                {"fingerAreaCode", fingerAreaCode}
            };
            return await _integrationManager.Get<List<FingerAreaProjectsModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject/GetAllFingerAreaProjectsByFingerAreaCode", parm);
        }
        public async Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetFingerAreaProjects_Read(FingerAreaProjectsSerchModel search)
        {
            // Like the Wi-Fi search, this read posts its search model as the request body.
            return await _integrationManager.Post<FingerAreaProjectsSerchModel, List<FingerAreaProjectsModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject/GetFingerAreaProjectSearch", search);
        }
        public async Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetFingerAreaProjectsList()
        {
            // With no key, this reads the full list of finger-area projects.
            return await _integrationManager.Get<List<FingerAreaProjectsModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject");
        }
        public async Task<WebApiResponse<FingerAreaProjectsModel>> AddFingerAreaProjects(FingerAreaProjectsModel model)
        {
            return await _integrationManager.Post<FingerAreaProjectsModel, FingerAreaProjectsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject", model);
        }

        public async Task<WebApiResponse<FingerAreaProjectsModel>> EditFingerAreaProjects(FingerAreaProjectsModel model, object key)
        {
            // The update identifier is model.FingerAreaProjectsCode.
            return await _integrationManager.Put<FingerAreaProjectsModel, FingerAreaProjectsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject", model, model.FingerAreaProjectsCode);
        }
        public async Task<WebApiResponse<bool>> RemoveFingerAreaProjects(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject", key);
        }

        public async Task<WebApiResponse<int>> UploadProjectFile(byte[] bytes)
        {
            // Posts the raw file bytes as the body; the int in the response is whatever the upload
            // route returns.
            return await _integrationManager.Post<byte[], int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject/UploadProjectFile", bytes);

        }
        public async Task<WebApiResponse<int>> UploadProjectUnitFile(byte[] bytes)
        {
            // Same upload pattern as the project file, on the project-unit route.
            return await _integrationManager.Post<byte[], int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebtimeAppAttendance), "FingerAreaProject/UploadProjectUnitFile", bytes);

        }
        #endregion
    }
}
