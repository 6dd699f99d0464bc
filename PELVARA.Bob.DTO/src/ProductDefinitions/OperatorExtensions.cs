/*
 * Maps an operator to a short display code.
 */
using System;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    public static class OperatorExtensions
    {
        /// <summary>
        /// Four operators have a code, and a code need not match its enum member name; every other
        /// value throws InvalidOperationException.
        /// </summary>
        public static string ToPrettyString(this Operator op)
        {
            switch(op)
            {
                case Operator.PELVARA: return "UL";
                case Operator.SL: return "SL";
                case Operator.Arlanda: return "ARN";
                case Operator.XT: return "XT";
                default: 
                    throw new InvalidOperationException($"Operator {op} has not pretty name");
            }
        }
    }
}
