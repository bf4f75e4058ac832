/*
 * Extends the unit details with a label for values given per unit length; the three-argument
 * constructor uses one label for both cases.
 */
namespace KReaBusinessLibrary.ConvertibleData
{
    public class DataTypeUnitSystemDetailWithLength : DataTypeUnitSystemDetail
    {
        /// <summary>
        /// GetUnitLabel appends the screen length unit label to this one.
        /// </summary>
        public string UnitLabelPerLength { get; set; }

        public DataTypeUnitSystemDetailWithLength(EnumUnitSystem unitSystemName, string unitLabel, string unitLabelPerLength, int precision) : base(unitSystemName, unitLabel, precision)
        {
            UnitLabelPerLength = unitLabelPerLength;
        }

        public DataTypeUnitSystemDetailWithLength(EnumUnitSystem unitSystemName, string uniqueUnitLabel, int precision) : base(unitSystemName, uniqueUnitLabel, precision)
        {
            UnitLabelPerLength = uniqueUnitLabel;
        }
    }
}
