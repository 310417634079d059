using System;

namespace Models.ERP.Common
{
    /// <summary>
    /// The reply of a ledger screen's save or delete, as JSON: whether it succeeded (Item1) and its
    /// message (Item2).
    /// </summary>
    public class BoolStringRes : Tuple<bool, string>
    {
        public BoolStringRes(bool success, string message)
            : base(success, message)
        {
        }
    }
}
