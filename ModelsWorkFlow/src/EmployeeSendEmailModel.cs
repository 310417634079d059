/*
 * Gathers what a mail about one request needs: the employee, the request id, the recipients as
 * employee models, the track code and user ids.
 */
using System;
using System.Collections.Generic;
using Models.Common;

namespace Models.WorkFlow
{
    public class EmployeeSendEmailModel
    {
        public int EmployeeCode { get; set; }
        public long RequestId { get; set; }
        public List<Models.Personal.EmployeeModel> ToMailingList { get; set; }
        public int TrackCode { get; set; }
        public List<int> UserIdz { get; set; }
    }
}
