/*
 * Wraps the orientation endpoints of the integration web api. Each method packs its arguments and
 * hands them to the injected IIntegrationManager with a route under "Orientation", then returns
 * the manager's WebApiResponse as is. The api base address is looked up again on every call from
 * the logged-in user's client, so every method needs CommonHelper.CurrentUser to be set. Reads
 * send a name-to-value dictionary whose keys are passed as written, spelling included. Saves post
 * a model or list as the body, while edits and deletes address an orientation by its id. No method
 * catches errors or inspects the reply, so failures come back through the WebApiResponse or as
 * exceptions from the manager.
 */
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.IntegrationService
{
    /// <summary>
    /// The common web api calls: the orientation of new employees (its content, files, subtitles,
    /// questions, and the employees' reading and answers).
    /// </summary>
    public class ApiCommonService : IApiCommonService
    {
        /// <summary>
        /// Provide Integration Manager for managing all web api calls.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        /// <summary>
        /// The manager comes from dependency injection and does all of the sending and reading, so
        /// this class keeps no state of its own beyond it.
        /// </summary>
        public ApiCommonService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        /// <summary>
        /// This is a property rather than a field, so the address is read at call time and follows
        /// whichever client the current user belongs to.
        /// </summary>
        private static string Api => CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Integration);

        public async Task<WebApiResponse<List<EmployeOrientationModel>>> GetEmployeeOrinetation(int employeCode)
        {
            // Each read builds a fresh dictionary for the manager, mapping the parameter name to
            // its value.
            var parms = new Dictionary<string, object> { { "employeCode", employeCode } };
            return await _integrationManager.Get<List<EmployeOrientationModel>>(Api, "Orientation/GetEmployeeOrinetation", parms);
        }

        public async Task<WebApiResponse<int>> SaveOrientationQuestionAnswer(List<OrientationQuestionAnswerModel> questionLst)
        {
            // The whole answer list goes as one post body, and the int in the reply is whatever
            // the api returns for the save.
            return await _integrationManager.Post<List<OrientationQuestionAnswerModel>, int>(Api, "Orientation/SaveOrientationQuestionAnswer", questionLst);
        }

        public async Task<WebApiResponse<int>> SetEmployeeOrientationRead(int orientationCode, int employeeCode, DateTime closingDate)
        {
            // closingDate is passed as a DateTime value, not formatted text, so how it is written
            // on the wire is left to the manager.
            var parms = new Dictionary<string, object>
            {
                { "orientationCode", orientationCode },
                { "employeeCode", employeeCode },
                { "closingDate", closingDate }
            };
            // This post has no body model; only the three named values are sent.
            return await _integrationManager.Post<int>(Api, "Orientation/SetEmployeeOrientationRead", parms);
        }

        public async Task<WebApiResponse<List<OrientationsQuestionModel>>> GetEmployeeOrientationQuestion(Languages languageId, int orientationCode, int employeeCode, int? orientationFileCode)
        {
            // languageId is cast to int so the number of the Languages value is sent rather than
            // its name; orientationFileCode may be null and is still added under its key.
            var parms = new Dictionary<string, object>
            {
                { "languageId", (int)languageId },
                { "orientationCode", orientationCode },
                { "employeeCode", employeeCode },
                { "orientationFileCode", orientationFileCode }
            };
            return await _integrationManager.Get<List<OrientationsQuestionModel>>(Api, "Orientation/GetEmployeeOrientationQuestion", parms);
        }

        public async Task<WebApiResponse<bool>> IsEmployeOrientationClosed(int orientationCode, int employeeCode)
        {
            var parms = new Dictionary<string, object> { { "orientationCode", orientationCode }, { "employeeCode", employeeCode } };
            return await _integrationManager.Get<bool>(Api, "Orientation/IsEmployeOrientationClosed", parms);
        }

        public async Task<WebApiResponse<OrientationModel>> GetOrientationById(int orientaionCode)
        {
            // The id is given to the manager as a separate argument rather than in a dictionary,
            // so the manager decides how it is attached to the "Orientation" route.
            return await _integrationManager.Get<OrientationModel>(Api, "Orientation", orientaionCode);
        }

        public async Task<WebApiResponse<List<OrientationsFilesSubtitleModel>>> GetOrientationSubtitledFiles(int orientationFileCode)
        {
            var parms = new Dictionary<string, object> { { "orientationFileCode", orientationFileCode } };
            return await _integrationManager.Get<List<OrientationsFilesSubtitleModel>>(Api, "Orientation/GetOrientationSubtitledFiles", parms);
        }

        public async Task<WebApiResponse<PagingResult<OrientationModel>>> GetAllOrientations(QuickSearchModel quickSearchModel)
        {
            // The search model goes as the post body, and the reply is one page of orientations
            // wrapped in PagingResult.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<OrientationModel>>(Api, "Orientation/GetAllOrientations", quickSearchModel);
        }

        public async Task<WebApiResponse<List<EmployeOrientationModel>>> GetEmployeesFromHiringDate(DateTime fromHiringDate, int? orientationCode, int durationDisplayOrientation)
        {
            // Both the hiring date and the display duration are always sent; orientationCode can
            // be null when no orientation is chosen.
            var parms = new Dictionary<string, object>
            {
                { "fromHiringDate", fromHiringDate },
                { "orientationCode", orientationCode },
                { "durationDisplayOrientation", durationDisplayOrientation }
            };
            return await _integrationManager.Get<List<EmployeOrientationModel>>(Api, "Orientation/GetEmployeesFromHiringDate", parms);
        }

        public async Task<WebApiResponse<List<QuestionsTemplateModel>>> GetOrientationsQuestion(int? questionTypeCode, int orientationCode)
        {
            // A null questionTypeCode is still sent under its key, next to the required
            // orientationCode.
            var parms = new Dictionary<string, object> { { "questionTypeCode", questionTypeCode }, { "orientationCode", orientationCode } };
            return await _integrationManager.Get<List<QuestionsTemplateModel>>(Api, "Orientation/GetOrientationsQuestion", parms);
        }

        public async Task<WebApiResponse<bool>> EmployeOrientationIsClosed(int orientationCode)
        {
            var parms = new Dictionary<string, object> { { "orientationCode", orientationCode } };
            return await _integrationManager.Get<bool>(Api, "Orientation/EmployeOrientationIsClosed", parms);
        }

        public async Task<WebApiResponse<int>> AddOrientation(OrientationModel model)
        {
            return await _integrationManager.Post<OrientationModel, int>(Api, "Orientation", model);
        }

        public async Task<WebApiResponse<int>> EditOrientation(OrientationModel model)
        {
            // The model travels as the body, and its own OrientationCode is passed separately as
            // the id the put is addressed to.
            return await _integrationManager.Put<OrientationModel, int>(Api, "Orientation", model, model.OrientationCode);
        }

        public async Task<WebApiResponse<int>> DeleteOrientation(int id)
        {
            // Delete sends only the id; the int reply is whatever the api reports for it.
            return await _integrationManager.Delete<int>(Api, "Orientation", id);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> GetOrientationsEmployee(int orientationCode, int? closedStatus)
        {
            // closedStatus is nullable and is always included, even when it is null.
            var parms = new Dictionary<string, object> { { "orientationCode", orientationCode }, { "closedStatus", closedStatus } };
            return await _integrationManager.Get<List<EmployeeModel>>(Api, "Orientation/GetOrientationsEmployee", parms);
        }

        public async Task<WebApiResponse<int>> SaveOrientationsQuestion(List<OrientationsQuestionModel> orientationsQuestions)
        {
            return await _integrationManager.Post<List<OrientationsQuestionModel>, int>(Api, "Orientation/SaveOrientationsQuestion", orientationsQuestions);
        }

        public async Task<WebApiResponse<List<OrientationQuestionAnswerModel>>> GetListOrientationQuestionAnswerGrouping(int employeeCode, int orientationCode)
        {
            var parms = new Dictionary<string, object> { { "employeeCode", employeeCode }, { "orientationCode", orientationCode } };
            return await _integrationManager.Get<List<OrientationQuestionAnswerModel>>(Api, "Orientation/GetListOrientationQuestionAnswerGrouping", parms);
        }

        public async Task<WebApiResponse<List<OrientationFileModel>>> GetOrientationFiles(int? orientationCode)
        {
            var parms = new Dictionary<string, object> { { "orientationCode", orientationCode } };
            return await _integrationManager.Get<List<OrientationFileModel>>(Api, "Orientation/GetOrientationFiles", parms);
        }

        public async Task<WebApiResponse<List<OrientationFileModel>>> GetOrientationFilesByOrientationCode(int orientationCode)
        {
            var parms = new Dictionary<string, object> { { "orientationCode", orientationCode } };
            return await _integrationManager.Get<List<OrientationFileModel>>(Api, "Orientation/GetOrientationFilesByOrientationCode", parms);
        }

        public async Task<WebApiResponse<int>> SaveOrientationsFilesSubtitle(List<OrientationsFilesSubtitleModel> orientationsFilesSubtitle, int orientationCode)
        {
            var parms = new Dictionary<string, object> { { "orientationCode", orientationCode } };
            // The subtitle list is the body, and the orientation they belong to travels next to it
            // in the dictionary.
            return await _integrationManager.Post<List<OrientationsFilesSubtitleModel>, int>(Api, "Orientation/SaveOrientationsFilesSubtitle", orientationsFilesSubtitle, parms);
        }

        public async Task<WebApiResponse<List<OrientationsFilesSubtitleModel>>> GetOrientationsFilesSubtitles(int? orientationFileCode)
        {
            var parms = new Dictionary<string, object> { { "orientationFileCode", orientationFileCode } };
            // Unlike GetOrientationSubtitledFiles, this takes a nullable file code and calls a
            // different route.
            return await _integrationManager.Get<List<OrientationsFilesSubtitleModel>>(Api, "Orientation/GetOrientationsFilesSubtitles", parms);
        }
    }
}
