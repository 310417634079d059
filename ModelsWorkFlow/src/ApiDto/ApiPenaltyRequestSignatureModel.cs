/*
 * One signature step on a penalty request, with its decision, signer, Gregorian and Hijri date,
 * time as text, turn, step and codes; FromSaveIndex is carried as sent.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiPenaltyRequestSignatureModel
    {
        public int Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int UserCode { get; set; }
        public int Turn { get; set; }
        public bool FromSaveIndex { get; set; }
        public int StepNumber { get; set; }
        public int PenaltyRequestSignatureCode { get; set; }
        public int PenaltyRequestCode { get; set; }
    }
}
