/*
 * Declares a workflow signature contract whose single member returns an integer count for a user.
 */
using BLL.Base;
using DAL.WorkFlow;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Resources;
using System.Transactions;


namespace BLL.WorkFlow
{
    public interface IWorkFlowSignatureRepository
    {
        #region check duyệt hồ sơ

        /// <summary>
        /// Callers may omit requestType, which then defaults to 0.
        /// </summary>
        int GetCountByUser(int userId, int requestType = 0);
        #endregion
    }
}
