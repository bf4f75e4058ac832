/*
 * Process-wide registry mapping each data type to its per-unit-system labels and precisions, used
 * by Data for unit labels and display precision. It starts empty, so lookups give an empty label
 * and precision 0 until DataTypes is filled.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.ConvertibleData
{
    public sealed class ProgramDataTypes
    {
        static ProgramDataTypes _Instance = new ProgramDataTypes();

        public static ProgramDataTypes Instance { get { if (_Instance == null) { _Instance = new ProgramDataTypes(); } return _Instance; } }

        public Dictionary<EnumDataType, DataType> DataTypes { get; set; }
        public ProgramDataTypes()
        {
            DataTypes = new Dictionary<EnumDataType, DataType>();
        }        
        public DataTypeUnitSystemDetailWithLength GetDataTypeUnitSystemDetail(EnumDataType dataType, EnumUnitSystem unitSystemName)
        {
            DataType dt;
            // Always reads the shared Instance registry, not this object's own DataTypes. A
            // registered type with no entry for the unit system makes the indexer throw
            // KeyNotFoundException.
            ProgramDataTypes.Instance.DataTypes.TryGetValue(dataType, out dt);
            if (dt != null)
            {
                return dt.DataTypeUnitSystemDetails[unitSystemName];
            }
            return null;
        }

        public string GetUnitLabel(EnumDataType dataType, EnumUnitSystem unitSystemName, bool isPerLinearUnit)
        {
            var dataTypeUnitSystemDetail = GetDataTypeUnitSystemDetail(dataType, unitSystemName);
            // Per-linear-unit data takes the per-length label, which then gets the
            // LongueurUnitaireEcran label of the same system appended; e.g. labels A and B give
            // AB.
            string unitLabel = dataTypeUnitSystemDetail == null ? String.Empty : isPerLinearUnit ? dataTypeUnitSystemDetail.UnitLabelPerLength : dataTypeUnitSystemDetail.UnitLabel;
            var dataTypeUnitSystemDetailWithLength = GetDataTypeUnitSystemDetail(EnumDataType.LongueurUnitaireEcran, unitSystemName);
            if (unitLabel != String.Empty && dataTypeUnitSystemDetailWithLength != null)
            {
                if (isPerLinearUnit)
                {
                    unitLabel += dataTypeUnitSystemDetailWithLength.UnitLabel;
                }
            }
            return unitLabel;
        }

        public int GetPrecision(EnumDataType dataType, EnumUnitSystem unitSystemName)
        {
            var dataTypeUnitSystemDetail = GetDataTypeUnitSystemDetail(dataType, unitSystemName);
            if (dataTypeUnitSystemDetail != null)
            {
                return dataTypeUnitSystemDetail.Precision;
            }
            // 0 decimals when the type is not registered.
            return 0;
        }
    }
}
