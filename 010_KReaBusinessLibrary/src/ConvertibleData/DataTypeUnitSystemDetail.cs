/*
 * Holds the unit label and display precision of one data type in one unit system; Precision drives
 * both the rounding and the decimals shown by Data.
 */
namespace KReaBusinessLibrary.ConvertibleData
{
    public class DataTypeUnitSystemDetail
    {
        public EnumUnitSystem UnitSystemName { get; set; }
        public string UnitLabel { get; set; }
        public int Precision { get; set; }

        public DataTypeUnitSystemDetail()
        {
        }

        public DataTypeUnitSystemDetail(EnumUnitSystem unitSystemName, string unitLabel, int precision)
        {
            UnitSystemName = unitSystemName;
            UnitLabel = unitLabel;
            Precision = precision;
        }
    }
}
