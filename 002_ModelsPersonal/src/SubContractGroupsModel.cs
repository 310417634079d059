/*
 * Carries an optional integer code of a subcontract group.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class SubContractGroupsModel
    {
        public int? SubContractGroupCode { get; set; }
    }
}
