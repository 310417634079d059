/*
 * Adds no members, so every member comes from the inherited QuickSearchModel.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Personal.PersonalApi
{
    public class PenaltiesSearchModel : QuickSearchModel
    {
    }
}
