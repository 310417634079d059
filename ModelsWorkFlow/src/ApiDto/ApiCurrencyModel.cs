/*
 * A currency as the work flow API lists it: a byte code with an English and an Arabic name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiCurrencyModel
    {
        public byte CurrencyCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }
}
