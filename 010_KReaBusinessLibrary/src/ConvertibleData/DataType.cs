/*
 * Pairs a data type with its unit label and precision details for each unit system;
 * ProgramDataTypes looks these up by type, then by unit system.
 */
using System.Collections.Generic;

namespace KReaBusinessLibrary.ConvertibleData
{
    public class DataType
    {
        public EnumDataType DataTypeName { get; set; }
        public Dictionary<EnumUnitSystem, DataTypeUnitSystemDetailWithLength> DataTypeUnitSystemDetails { get; set; }

        /// <summary>
        /// Leaves DataTypeUnitSystemDetails null.
        /// </summary>
        public DataType()
        {
        }

        public DataType(EnumDataType dataTypeName)
        {
            DataTypeName = dataTypeName;
            DataTypeUnitSystemDetails = new Dictionary<EnumUnitSystem, DataTypeUnitSystemDetailWithLength>();
        }
    }
}
