/*
 * Declares the calls for attendance point setup: read by id, a paged search, an unpaged list,
 * save, remove, and two duplicate checks that each return a byte.
 */
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on AttendancePointSetupAppService.
    /// </summary>
    public interface IAttendancePointSetupAppService
    {
        AttendancePointSetupModel GetById(int id);
        PagingResult<AttendancePointSetupModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest);
        int Save(AttendancePointSetupModel model);
        int Remove(int id);
        IList<AttendancePointSetupModel> GetAttendancePoint();
        /// <summary>
        /// errorMessage is passed by ref, so the caller must pass an assigned string variable, and
        /// the caller sees any new value the method assigns to it; CheckDuplicateTyps takes the
        /// same shape.
        /// </summary>
        byte CheckDuplicateMinuts(AttendancePointSetupModel model, ref string errorMessage);
        byte CheckDuplicateTyps(AttendancePointSetupModel model, ref string errorMessage);
    }
}
