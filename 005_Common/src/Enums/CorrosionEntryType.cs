/*
 * Whether corrosion values come from EC3 or are entered manually.
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum CorrosionEntryType
    {
        [Description("EC3")]
        EC3,

        [Description("Manual")]
        Manual,
    }
}
