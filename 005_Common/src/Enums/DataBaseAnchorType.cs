using System.ComponentModel;

namespace Common.Enums
{
    public enum DataBaseAnchorType
    {
        /// <summary>
        /// All is zero, the default; ASDO and TORREVAN are one above their AnchorType values.
        /// </summary>
        [Description("All")]
        All = 0,

        [Description("ASDO")]
        ASDO = 1,

        [Description("TORREVAN")]
        TORREVAN = 2,

        [Description("ASDO")]
        GewiBolt = 3,

        [Description("CEBTP")]
        CEBTP = 4
    }
}
