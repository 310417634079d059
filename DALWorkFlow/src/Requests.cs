/*
 * Nests a request type enum inside a static class, so its values are written
 * Requests.RequestTypes.X and do not clash with the top level RequestTypes enum of the same name.
 */
namespace DAL.WorkFlow
{
    /// <summary>
    /// Code lists of the workflow requests.
    /// </summary>
    public static class Requests
    {
        /// <summary>
        /// Request type ids of the request type table.
        /// </summary>
        public enum RequestTypes
        {
            PERMISSION = 2,
            OVERTIME = 3,
            AIRTICKET = 4,
            FINGERPRINT = 5,
            RESIGNATION = 6,
            CASUAL = 7,
            LOAN = 8,
            PROMOTION = 10,
            VACATION = 12,
            PENALTY = 13,
            NEWEMPLOYEE = 14,
            /// <summary>
            /// Ids 15, 16, 19, 23, 27, 29, 30 and 31 appear only in this list, not in the top level
            /// RequestTypes or RequestsTypes enums.
            /// </summary>
            BONUSE = 15,
            VEHICLE = 16,
            DISCLAIMER = 17,
            GENERAL = 19,
            FINALAPPROVALFOROVERTIME = 20,
            COMPENSATIONFORADAYOFF = 21,
            FINALAPPROVALFORCOMPENSATIONFORADAYOFF = 22,
            NEWJOB = 23,
            MONTHLYEFFECTS = 27,
            Residence = 29,
            FINANCIALPAYMENT = 30,
            FINANCIALPAYMENTHR = 31,
            NEWHIRE = 32,
            CHANGEDAYOFF = 64
        }
    }
}
