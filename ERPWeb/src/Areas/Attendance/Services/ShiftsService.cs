/*
 * Wraps calls to a remote attendance Web API for shift types and their lookup list. Each method
 * resolves the WebAppAttendance API for the current user's client at call time, then passes the
 * ShiftType route, or a static-list route, to the injected integration manager. No state is kept
 * between calls beyond that manager.
 */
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
    /// Mirrors the CRUD pattern of the other attendance services, so the same route, key and body
    /// conventions apply.
    /// </summary>
    public class ShiftsService : IShiftsService
    {
        private readonly IIntegrationManager _integrationManager;

        public ShiftsService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region ShiftType

        public async Task<WebApiResponse<IList<ShiftTypeModel>>> GetShiftType()
        {
            // Without a key, this returns the full shift-type list.
            return await _integrationManager.Get<IList<ShiftTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "ShiftType");
        }

        public async Task<WebApiResponse<ShiftTypeModel>> GetShiftType(object key)
        {
            return await _integrationManager.Get<ShiftTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "ShiftType", key);
        }

        public async Task<WebApiResponse<ShiftTypeModel>> AddShiftType(ShiftTypeModel model)
        {
            return await _integrationManager.Post<ShiftTypeModel, ShiftTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "ShiftType", model);
        }

        public async Task<WebApiResponse<ShiftTypeModel>> EditShiftType(ShiftTypeModel model, object key)
        {
            // The identifier sent with the update is model.ShiftTypeCode, so the model must carry
            // the code of the shift type being edited.
            return await _integrationManager.Put<ShiftTypeModel, ShiftTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "ShiftType", model, model.ShiftTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveShiftType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "ShiftType", key);
        }

        public async Task<WebApiResponse<IList<LookupModel>>> GetShiftTimeType()
        {
            // Reads shift time types from a shared static-lists route rather than the ShiftType
            // route, and returns them as generic lookup entries.
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WebAppAttendance), "StaticLists/GetShiftTimeTypes");
        }

        #endregion
    }
}
