/*
 * Repository for workflow requests that takes a connection string and language and hands both to
 * BaseRepository; it declares no members of its own.
 */
using System.Transactions;
using AutoMapper;

using BLL.Base;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using DAL.Base45;
using Models.Appraisal;

namespace BLL.WorkFlow
{
    public class WorkFlowRequestsRepository : BaseRepository
    {
        public WorkFlowRequestsRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }
    }
}
