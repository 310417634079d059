/*
 * Carries an optional restaurant code as a byte, with no other data.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class RestaurantModel
    {
        public byte? RestaurantCode { get; set; }
    }
}
