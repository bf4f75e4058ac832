/*
 * Two calculation methods whose Description text holds their display names.
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum CalculationMethod
    {
        [Description("Eurocode 3 - Part 5")]
        EC3,

        [Description("ASD")]
        ASD
    }
}
