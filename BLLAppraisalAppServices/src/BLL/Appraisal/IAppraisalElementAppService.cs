using System;
using System.Collections.Generic;
using System.Linq;
using Models.Appraisal;
using Models.Common;
using DALTATOArchitectureBase.Paging;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on AppraisalElementAppService.
    /// </summary>
    public interface IAppraisalElementAppService
    {
        int GetAppraisalElementCountByCategoryCode(int appraisalCategoryCode, int userCode);
        AppraisalElementLevelModel GetAppraisalElementLevel(int appraisalElementCode, byte levelCode);
    }
}
