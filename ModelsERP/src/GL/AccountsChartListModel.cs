/*
 * Declares no members, so it carries no data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class AccountsChartListModel
    {

    }
}
