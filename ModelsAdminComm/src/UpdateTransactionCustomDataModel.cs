/*
 * Bundles an employee transaction's detail with its list of track details.
 */
using System.Collections.Generic;
using Models.Common;

namespace Models.AdminComm
{
    public class UpdateTransactionCustomDataModel
    {
        public EmpTransactionModel EmpTransactionDetail { get; set; }
        public List<TrackDetailModel> TrackDetailList { get; set; }
    }
}
