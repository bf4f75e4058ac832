/*
 * Combination kinds SLS, ULS or both, each with matching Description text.
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum CombinationType
    {
        [Description("SLS")]
        Sls,

        [Description("ULS")]
        Uls,

        [Description("UlsAndSls")]
        UlsAndSls
    }
}
