/*
 * Series choices stored with explicit values 0 to 29, with All at 0, the default of the type. Each
 * member carries a Description string. That string differs from the identifier where the name
 * holds characters an identifier cannot, such as AZ-800 or HZM/AZ.
 */
using System.ComponentModel;

namespace Common.Enums
{
    public enum DataBaseSerieType
    {
        /// <summary>
        /// Zero is what an unset field of this type holds, so unset values read as All.
        /// </summary>
        [Description("All")]
        All = 0,

        [Description("AZ-800")]
        AZ_800 = 1,

        [Description("AZ-750")]
        AZ_750 = 2,

        [Description("AZ-770/700")]
        AZ_770_700 = 3,

        [Description("AZ")]
        AZ = 4,

        [Description("AU")]
        AU = 5,

        [Description("PU")]
        PU = 6,
        [Description("GU")]
        GU = 7,
        [Description("CAZ")]
        CAZ = 8,
        [Description("CAU")]
        CAU = 9,
        [Description("CU")]
        CU = 10,
        [Description("CGU")]
        CGU = 11,
        /// <summary>
        /// Code matching text against these values must choose between Description and identifier,
        /// since here they differ in case.
        /// </summary>
        [Description("JaggedAz")]
        JaggedAZ = 12,
        [Description("JaggedU")]
        JaggedU = 13,
        [Description("PAL")]
        PAL = 14,
        [Description("PAU")]
        PAU = 15,
        [Description("PAZ")]
        PAZ = 16,
        [Description("Old")]
        Old = 17,

        [Description("HZM/AZ")]
        HZM_AZ = 18,

        [Description("Arbitrary")]
        Arbitrary = 19,

        [Description("Aluminium")]
        Aluminium = 20,

        [Description("Wood")]
        Wood = 21,

        [Description("Arbitrary_CFRP")]
        Arbitrary_CFRP = 22,

        [Description("Plastic")]
        Plastic = 23,

        [Description("LarssenS430")]
        LarssenS430 = 24,

        [Description("Padeye_RT")]
        Padeye_RT = 25,

        [Description("Padeye_LC")]
        Padeye_LC = 26,

        [Description("PadeyeLarsenProfiles")]
        PadeyeLarsenProfiles = 27,

        [Description("Padeye5_500Zp")]
        Padeye5_500Zp = 28,

        [Description("Padeye6_000Zp")]
        Padeye6_000Zp = 29
    }
}
