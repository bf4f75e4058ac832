/*
 * Represents one numeric value that is stored in the base unit system and shown in the active one,
 * together with its raw typed text, a void flag and a list of error keys. Typed text goes through
 * TrySetValueFromDisplay, which evaluates formulas, parses, rounds at the display precision and
 * converts back with UnitConverter. The display properties go the other way, converting, rounding
 * and formatting with labels and precision from ProgramDataTypes. Setting Value always clears
 * IsVoid and InputString, so code that wants to keep either must set it after Value, as SetValue
 * and CopyFrom do.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;


namespace KReaBusinessLibrary.ConvertibleData
{
    [DefaultPropertyAttribute("Value")]
    public class Data
    {
        #region Champs
        /// <summary>
        /// Kept in base units; conversion happens only when the value is displayed or parsed.
        /// </summary>
        private double _dataValue;
        private string _editionPrefix;
        private string _editionSuffix; 
        #endregion

        #region Proprietes

        public string Name { get; set; }

        public double Value
        {
            get { return _dataValue; }
            set
            {
                // NaN is rejected: under the NewProgram configuration it throws
                // NotFiniteNumberException, otherwise it is stored as 0.
                if (double.IsNaN(value))
                {
                    //Affiche un message d'erreur de runtime si nous sommes sur le nouveau programme
                    if (Configuration.ProgramName == Configuration.EnumProgram.NewProgram)
                    {
                        throw new NotFiniteNumberException(value);
                    }
                    value = 0;
                }
                _dataValue = value;
                // Any assigned value, including 0, makes the data non-void and drops pending typed
                // text, so DisplayValue then shows the formatted number.
                IsVoid = false;
                InputString = null;
            }
        }

        [XmlIgnore] 
        public double ValueForChartControl
        {
            get
            {
                // Same conversion and rounding as the text display, but returned as a number; e.g.
                // an internal Effort of 2500 in MetricSystem2_MN with a precision of 2 gives 2.5.
                return DataHelper.ScientificRound(UnitConverter.Instance.Convert(Value, DataTypeName), DisplayPrecision);
            }
        }

        public EnumDataType DataTypeName { get; set; }

        public bool IsMandatoryField { get; set; }

        public bool IsVoid { get; set; }
        public bool IsPerLinearUnitData { get; set; }

        public string InputString { get; set; }

        [XmlIgnore]
        public ErrorMessages ErrorMessages { get; set; }

        [XmlIgnore]
        public bool HasErrors { get { return ErrorMessages.HasError; } }

        /// <summary>
        /// Looked up for the current unit system on every read, so it follows changes of the active
        /// system; it is 0 when the type is not registered.
        /// </summary>
        [XmlIgnore]
        private int DisplayPrecision { get { return ProgramDataTypes.Instance.GetPrecision(DataTypeName, UnitConverter.ActiveUnitSystem); } }

        [XmlIgnore] 
        public string DisplayValue
        {
            get
            {
                // Raw typed text takes priority, so an entry not yet validated is still shown as
                // typed; a new Data has an empty InputString and shows nothing.
                if (InputString != null)
                {
                    return InputString;
                }
                if (IsVoid)
                {
                    return String.Empty;
                }
                return GetFormatedValue(Value);
            }
        }
        
        private string GetFormatedValue(double dValue, bool converted = true)
        {
            // When converted is true the dValue argument is replaced by the stored Value converted
            // to the active system.
            if (converted)
            {
                // On convertie la valeur de la donnée pour l'affichage
                dValue = UnitConverter.Instance.Convert(Value, DataTypeName);
            }
            // Because && binds tighter than ||, any magnitude of at least 9999999 uses scientific
            // notation, while non-zero magnitudes below 0.000001 do so only for the two unitless
            // types; e.g. 12345678 gives 1.2345678E+007.
            if (Math.Abs(dValue) >= 9999999 || (Math.Abs(dValue) < 0.000001) && dValue != 0
                && (DataTypeName == EnumDataType.SansUnite || DataTypeName == EnumDataType.SansUniteNonFormate))
            {
                // On affiche la notation scientifique
                return dValue.ToString("0.########E+000");
            }
            else
            {
                // Rounding away from zero is done first so the printed digits do not depend on the
                // rounding inside ToString.
                dValue = DataHelper.ScientificRound(dValue, DisplayPrecision);
                var format = "0";
                // Precision 1 to 8 gives fixed decimals, e.g. 3 builds the format 0.000 and 2.5
                // prints as 2.500; 0, or 9 and above, keeps up to nine decimals and drops trailing
                // zeros, so with precision 0 the already rounded 12.6 prints as 13.
                if (DisplayPrecision > 0 && DisplayPrecision < 9)
                {
                    format = "0.";
                    for (int i = 0; i < DisplayPrecision; i++)
                    {
                        format += "0";
                    }
                }
                else
                {
                    format += ".#########";
                }
                // Uses the current culture, so the decimal separator follows the user's settings.
                return dValue.ToString(format);
            }
        }

        [XmlIgnore]
        public string UnitLabel
        {
            // Per-linear-unit data gets the per-length label with the screen length unit label
            // appended; see GetUnitLabel.
            get { return ProgramDataTypes.Instance.GetUnitLabel(DataTypeName, UnitConverter.ActiveUnitSystem, IsPerLinearUnitData); }
        }

        [XmlIgnore] 
        public string DisplayValueAndUnit
        {
            get
            {
                // Errors or a void value show a dash, even when typed text is pending.
                if (HasErrors || IsVoid)
                {
                    return "-";
                }
                return DisplayValue + " " + UnitLabel;
            }
        }

        [XmlIgnore]
        public string DisplayValueAndUnitWithoutConvert
        {
            get
            {
                if (InputString != null)
                {
                    return InputString;
                }
                if (IsVoid)
                {
                    return String.Empty;
                }
                // Formats the stored base value without unit conversion, while still using the
                // active system's precision.
                return GetFormatedValue(Value, converted: false);
            }
        }

        [XmlIgnore]
        public string EditionDisplayValueAndUnit
        {
            get
            {
                if (HasErrors || IsVoid)
                {
                    return "-";
                }
                // Parts are joined with single spaces, so an empty prefix or suffix still leaves a
                // leading or trailing space.
                return EditionPrefix + " " + DisplayValue + " " + UnitLabel + " " + EditionSuffix;
            }
        }        

        [XmlIgnore] 
        public string DisplayUnitAndValue
        {
            get
            {
                if (HasErrors || IsVoid)
                {
                    return "-";
                }
                // An empty unit label drops the brackets, leaving only the equals sign and the
                // value.
                string unite = UnitLabel == String.Empty ? String.Empty : "[" + UnitLabel + "]";
                return unite + " = " + DisplayValue;
            }
        }

        public string ToStringExportsCalcul()
        {
            // Exports the base, unconverted value rounded at the display precision, formatted with
            // en-US so the separator is a dot whatever the user's culture.
            return Convert.ToString(DataHelper.ScientificRound(Value, DisplayPrecision),
                                            new CultureInfo("en-US", false));
        }

        public override string ToString()
        {
            return DisplayValue;
        }
        
        [XmlIgnore]
        public string EditionPrefix
        {
            get { return _editionPrefix; }
            set { _editionPrefix = value; }
        }
        
        [XmlIgnore]
        public string EditionSuffix
        {
            get { return _editionSuffix; }
            set { _editionSuffix = value; }
        } 
        #endregion

        #region Constructeurs

        /// <summary>
        /// A new Data is void, mandatory and has an empty InputString, which CheckDataFormat
        /// reports as a missing mandatory field.
        /// </summary>
        public Data()
        {
            ErrorMessages = new ErrorMessages();
            IsMandatoryField = true;
            _dataValue = 0;
            IsVoid = true;
            InputString = String.Empty;
            _editionPrefix = String.Empty;
            _editionSuffix = String.Empty;
        }

        public Data(string name, EnumDataType dataTypeName, bool isPerLinearUnit = false)
            : this()
        {
            Name = name;
            DataTypeName = dataTypeName;
            IsPerLinearUnitData = isPerLinearUnit;
        }

        public Data(string name, double value, EnumDataType dataTypeName, bool isPerLinearUnit = false)
            : this(name, dataTypeName, isPerLinearUnit)
        {
            // Assigned last, so this instance ends up non-void with a null InputString.
            Value = value;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor; CopyFrom creates the ErrorMessages
        /// list.
        /// </summary>
        public Data(Data data)
        {
            _editionSuffix = String.Empty;
            _editionPrefix = String.Empty;
            CopyFrom(data);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Never changes this instance: on success it returns a copy carrying the parsed value, on
        /// failure data stays null and false is returned.
        /// </summary>
        public bool TrySetValueFromDisplay(string inputValue, out Data data)
        {
            var success = false;
            data = null;
            // Null or empty input is a valid void entry; IsVoid is set after Value because the
            // setter clears it.
            if (string.IsNullOrEmpty(inputValue))
            {
                data = new Data(this);
                data.Value = 0;
                data.IsVoid = true;
                success = true;
            }
            else
            {
                inputValue = DataHelper.EvalCalculInputFormulas(inputValue);

                // Tentative de lecture de la valeur de la donnée saisie (2,3 ou 2.3 => 2.3)
                double doubleinputValue;
                // Parsing uses the current culture, after EvalCalculInputFormulas has adjusted the
                // separator or evaluated a formula.
                if (double.TryParse(inputValue.Trim(), out doubleinputValue))
                {
                    data = new Data(this);
                    // The typed number is in display units: it is rounded at the display precision
                    // and then converted to base units; e.g. in Imperial, typing 2 for Effort
                    // stores 2 / 0.0685217660915761, about 29.19.
                    data.Value = UnitConverter.Instance.ConvertBack(DataHelper.ScientificRound(doubleinputValue, DisplayPrecision), DataTypeName);
                    success = true;
                }
            }
            return success;
        }

        public void SetValue(string inputValue)
        {
            Data data;
            // A failed parse leaves this instance untouched, including InputString.
            if (TrySetValueFromDisplay(inputValue, out data))
            {
                if (data.IsVoid)
                {
                    Value = 0;
                    // IsVoid must be set after Value, whose setter clears it.
                    IsVoid = true;
                }
                else
                {
                    Value = data.Value;
                    IsVoid = false;
                }
                // The raw text is stored last because assigning Value clears it; DisplayValue then
                // shows exactly what was typed.
                InputString = inputValue;
            }
        }

        public void SaveInputValue(string inputValue)
        {
            // Only records the text; nothing is parsed until CheckDataFormat or SetValue runs. A
            // null argument throws.
            InputString = inputValue.Trim();
        }
        #endregion

        #region Methodes virtuelles
        public void CopyFrom(Data anotherData)
        {
            // The error list is always a fresh instance filled from the source, so the two objects
            // never share it.
            ErrorMessages = new ErrorMessages();
            InputString = null;
            // A null or void source makes this data void with defaults; a void source still passes
            // on its name, type, errors and edition text, but IsPerLinearUnitData is left as it
            // was.
            if (anotherData == null || anotherData.IsVoid)
            {
                Value = 0;
                IsVoid = true;
                IsMandatoryField = true;
                EditionPrefix = String.Empty;
                EditionSuffix = String.Empty;
                if (anotherData != null)
                {
                    Name = anotherData.Name;
                    DataTypeName = anotherData.DataTypeName;
                    ErrorMessages.AddRange(anotherData.ErrorMessages);
                    EditionPrefix = anotherData.EditionPrefix;
                    EditionSuffix = anotherData.EditionSuffix;
                }
            }
            else
            {
                Value = anotherData.Value;
                IsVoid = anotherData.IsVoid;
                // Copied after Value, whose setter would otherwise erase it.
                InputString = anotherData.InputString;
                IsMandatoryField = anotherData.IsMandatoryField;
                IsPerLinearUnitData = anotherData.IsPerLinearUnitData;
                Name = anotherData.Name;
                DataTypeName = anotherData.DataTypeName;
                EditionPrefix = anotherData.EditionPrefix;
                EditionSuffix = anotherData.EditionSuffix;
                ErrorMessages.AddRange(anotherData.ErrorMessages);
            }
        }
        #endregion
    }
}
