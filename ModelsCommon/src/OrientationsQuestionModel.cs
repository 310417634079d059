/*
 * Pairs an orientation code with its name, both as plain settable properties.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class OrientationsQuestionModel
    {
        public int OrientationCode { get; set; }
        public string OrientationName { get; set; }
    }
}
