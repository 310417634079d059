/*
 * Carries an optional byte code and a string serial, with no validation.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class ResignationReasonApiSaveModel
    {
        /// <summary>
        /// Null means no code was set; otherwise 0 to 255.
        /// </summary>
        public byte? ResignationCode { get; set; }
        public string Serial { get; set; }
    }
}
