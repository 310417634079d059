/*
 * One location code assigned to a user; IsMainLocation marks the user's main one.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserLocationModel
    {
        public byte LocationCode { get; set; }
        public int SecurityUserCode { get; set; }
        public bool IsMainLocation { get; set; }
    }
}
