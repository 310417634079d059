/*
 * Forwards marital status changes, LaporOfficeReceipt records and military data between the web
 * layer and the Personal API through _integrationManager. Each method makes exactly one HTTP call
 * and returns the WebApiResponse as it arrives, with no local checks or changes. The base address
 * is the PersonalApi member instead of a per-call lookup of the current user's client. Searches go
 * as POST to a GetAllSearch route and come back as one PagingResult page. Single reads return the
 * save model, and add, edit and delete calls return an int produced by the server.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Helper;
using Models.Personal.PersonalApi;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Threading.Tasks;
using static Models.Common.ApiCollections;

namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        // this function used to connect to api function to get all data by search object
        public async Task<WebApiResponse<PagingResult<ChangeMaritalStatusGridApiModel>>> ChangeMaritalStatus_Read(ChangeMaritalStatusSearchModel search)
        {
            // The search model travels in the POST body, and the reply holds one page of grid
            // rows, not the whole result set.
            return await _integrationManager.Post<ChangeMaritalStatusSearchModel, PagingResult<ChangeMaritalStatusGridApiModel>>(PersonalApi, $"ChangeMaritalStatus/GetAllSearch", search);
        }
        public async Task<WebApiResponse<ChangeMaritalStatusSaveApiModel>> GetChangeMaritalStatusById(int id)
        {
            // This returns the save model, so the same object can be changed and passed to
            // EditChangeMaritalStatus.
            return await _integrationManager.Get<ChangeMaritalStatusSaveApiModel>(PersonalApi, $"ChangeMaritalStatus", id);
        }
        public async Task<WebApiResponse<byte>> GetEmployeeMaritalStatus(int employeeCode)
        {
            // The employee code is sent as the route key, and the status comes back as a single
            // byte whose meaning the caller must know.
            return await _integrationManager.Get<byte>(PersonalApi, $"ChangeMaritalStatus/GetEmployeeMaritalStatus", employeeCode);
        }
        public async Task<WebApiResponse<int>> EditChangeMaritalStatus(ChangeMaritalStatusSaveApiModel model)
        {
            // No separate key is passed with the PUT, so the model itself must identify the record
            // being edited.
            return await _integrationManager.Put<ChangeMaritalStatusSaveApiModel, int>(PersonalApi, $"ChangeMaritalStatus", model);
        }
        public async Task<WebApiResponse<int>> AddChangeMaritalStatus(ChangeMaritalStatusSaveApiModel model)
        {
            return await _integrationManager.Post<ChangeMaritalStatusSaveApiModel, int>(PersonalApi, $"ChangeMaritalStatus", model);
        }

        public async Task<WebApiResponse<PagingResult<WorkCubeGridApiModel>>> LaporOfficeReceipt_Read(WorkCubeSearchModel search)
        {
            // The LaporOfficeReceipt routes use the WorkCube search, grid and save models for
            // their requests and replies.
            return await _integrationManager.Post<WorkCubeSearchModel, PagingResult<WorkCubeGridApiModel>>(PersonalApi, $"LaporOfficeReceipt/GetAllSearch", search);
        }
        public async Task<WebApiResponse<WorkCubeSaveApiModel>> GetLaporOfficeReceiptById(int id)
        {
            return await _integrationManager.Get<WorkCubeSaveApiModel>(PersonalApi, $"LaporOfficeReceipt", id);
        }
        public async Task<WebApiResponse<int>> AddLaporOfficeReceipt(WorkCubeSaveApiModel model)
        {
            return await _integrationManager.Post<WorkCubeSaveApiModel, int>(PersonalApi, $"LaporOfficeReceipt", model);
        }
        public async Task<WebApiResponse<int>> EditLaporOfficeReceipt(WorkCubeSaveApiModel model)
        {
            return await _integrationManager.Put<WorkCubeSaveApiModel, int>(PersonalApi, $"LaporOfficeReceipt", model);
        }
        public async Task<WebApiResponse<int>> DeleteLaporOfficeReceipt(int id)
        {
            // Only the id is sent, and the int in the reply is whatever the server returns.
            return await _integrationManager.Delete<int>(PersonalApi, $"LaporOfficeReceipt", id);
        }

        public async Task<WebApiResponse<PagingResult<MilitaryDataGridApiModel>>> MilitaryData_Read(MilitaryDataSearchModel search)
        {
            // Military data follows the same search, read, add, edit and delete pattern as the
            // sections above.
            return await _integrationManager.Post<MilitaryDataSearchModel, PagingResult<MilitaryDataGridApiModel>>(PersonalApi, $"MilitaryData/GetAllSearch", search);
        }
        public async Task<WebApiResponse<MilitaryDataSaveApiModel>> GetMilitaryDataById(int id)
        {
            return await _integrationManager.Get<MilitaryDataSaveApiModel>(PersonalApi, $"MilitaryData", id);
        }
        public async Task<WebApiResponse<int>> AddMilitaryData(MilitaryDataSaveApiModel model)
        {
            return await _integrationManager.Post<MilitaryDataSaveApiModel, int>(PersonalApi, $"MilitaryData", model);
        }
        public async Task<WebApiResponse<int>> EditMilitaryData(MilitaryDataSaveApiModel model)
        {
            return await _integrationManager.Put<MilitaryDataSaveApiModel, int>(PersonalApi, $"MilitaryData", model);
        }
        public async Task<WebApiResponse<int>> DeleteMilitaryData(int id)
        {
            return await _integrationManager.Delete<int>(PersonalApi, $"MilitaryData", id);
        }
    }
}
