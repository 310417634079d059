/*
 * Declares an asynchronous client contract for orientation data: employee assignments, question
 * templates and answers, orientation records, files and subtitles. Each call returns a task of a
 * WebApiResponse wrapper around its payload, so callers await it and read the result from that
 * wrapper. Add, edit, delete, save and set-read operations return an int payload, while both
 * closed-status checks return a bool.
 */
using Models.Base;
using Models.Common;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.IntegrationService
{
    public interface IApiCommonService
    {
        /// <summary>
        /// Keyed by employee code alone; the payload is a list of employee-orientation records.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeOrientationModel>>> GetEmployeeOrinetation(int employeCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveOrientationQuestionAnswer(List<OrientationQuestionAnswerModel> questionLst);
        /// <summary>
        /// The closing date is supplied by the caller.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SetEmployeeOrientationRead(int orientationCode, int employeeCode, DateTime closingDate);
        /// <summary>
        /// The orientation file code is nullable, so callers may leave it out.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OrientationsQuestionModel>>> GetEmployeeOrientationQuestion(Languages languageId, int orientationCode, int employeeCode, int? orientationFileCode);
        /// <summary>
        /// Unlike EmployeOrientationIsClosed, this check needs the employee code as well as the
        /// orientation code.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> IsEmployeOrientationClosed(int orientationCode, int employeeCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<OrientationModel>> GetOrientationById(int orientaionCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OrientationsFilesSubtitleModel>>> GetOrientationSubtitledFiles(int orientationFileCode);
        /// <summary>
        /// The payload is a PagingResult driven by the QuickSearchModel, not a plain list.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<OrientationModel>>> GetAllOrientations(QuickSearchModel quickSearchModel);

        /// <summary>
        /// Only the orientation code is nullable; the display duration must always be given.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeOrientationModel>>> GetEmployeesFromHiringDate(DateTime fromHiringDate, int? orientationCode, int durationDisplayOrientation);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<QuestionsTemplateModel>>> GetOrientationsQuestion(int? questionTypeCode, int orientationCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<bool>> EmployeOrientationIsClosed(int orientationCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> AddOrientation(OrientationModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> EditOrientation(OrientationModel model);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> DeleteOrientation(int id);

        Task<DALTATO.Integration.Dto.WebApiResponse<List<EmployeeModel>>> GetOrientationsEmployee(int orientationCode, int? closedStatus);
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveOrientationsQuestion(List<OrientationsQuestionModel> orientationsQuestions);

        Task<DALTATO.Integration.Dto.WebApiResponse<List<OrientationQuestionAnswerModel>>> GetListOrientationQuestionAnswerGrouping(int employeeCode, int orientationCode);
        /// <summary>
        /// Here the orientation code is nullable, whereas the next method requires one.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OrientationFileModel>>> GetOrientationFiles(int? orientationCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OrientationFileModel>>> GetOrientationFilesByOrientationCode(int orientationCode);

        /// <summary>
        /// Takes the orientation code alongside the subtitle list.
        /// </summary>
        Task<DALTATO.Integration.Dto.WebApiResponse<int>> SaveOrientationsFilesSubtitle(List<OrientationsFilesSubtitleModel> orientationsFilesSubtitle, int orientationCode);
        Task<DALTATO.Integration.Dto.WebApiResponse<List<OrientationsFilesSubtitleModel>>> GetOrientationsFilesSubtitles(int? orientationFileCode);
    }
}
