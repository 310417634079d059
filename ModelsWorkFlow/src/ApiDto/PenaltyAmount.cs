/*
 * A penalty amount result: a nullable decimal value, a message and a nullable status flag.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class PenaltyAmount
    {
        public decimal? AmountValue { get; set; }
        public string Message { get; set; }
        public bool? status { get; set; }
    }
}
