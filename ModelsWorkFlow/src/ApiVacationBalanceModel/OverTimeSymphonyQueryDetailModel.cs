using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiVacationBalanceModel
{
    /// <summary>
    /// Declares no members; an instance carries no data of its own.
    /// </summary>
    public class OverTimeSymphonyQueryDetailModel
    {
    }
}
