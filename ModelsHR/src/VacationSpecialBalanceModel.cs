/*
 * Declares an HR model class with no members, so it holds no data.
 */
using System;
using System.Collections.Generic;

namespace Models.HR
{
    public class VacationSpecialBalanceModel
    {
    }
}
