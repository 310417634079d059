/*
 * Data for the dashboard index: four counts (outgoing, incoming, employee transactions and
 * decisions), the user's locations as byte codes and the user's authorities.
 */
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class AdminCommDashboardPrepareIndexModel
    {
        public int OutgoingTransactionCount { get; set; }
        public int IncomingTransactionCount { get; set; }
        public int EmpTransactionsCount { get; set; }
        public int DecisionsCount { get; set; }
        public List<byte> UserLocations { get; set; }
        public List<AuthorityM> UserAuthorities { get; set; }
    }
}
