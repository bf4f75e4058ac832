/*
 * Eccentric detail view choice, Anchor or Bolt, with explicit values.
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum EccentricDetailsDisplayType
    {
        [Description("Anchor")]
        Anchor = 0,

        [Description("Bolt")]
        Bolt = 1
    }
}
