/*
 * Holds a list of user section strings, which stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS
{
    public class UserSectionList
    {
        public List<string> UserSections { get; set; }
    }
}
