/*
 * Static helpers for Data: rounding, initialising reusable instances, turning typed text or
 * formulas into a parseable number, choosing the larger or smaller magnitude, and validating a
 * Data's pending InputString into a parsed copy. CheckDataFormat relies on
 * Data.TrySetValueFromDisplay, which in turn calls EvalCalculInputFormulas and ScientificRound
 * from here.
 */
using System;
using System.Globalization;

namespace KReaBusinessLibrary.ConvertibleData
{
    public static class DataHelper
    {
        #region Methodes

        #region arrondis
        public static double ScientificRound(double figure, int precision = 0)
        {
            // Midpoints round away from zero, e.g. 2.5 gives 3 and -2.5 gives -3 where the
            // Math.Round default gives 2 and -2; precision must be 0 to 15 or Math.Round throws.
            return Math.Round(figure, precision, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region Initialisers

        /// <summary>
        /// With a null receiver a new Data is built; otherwise the same instance is retyped and
        /// renamed in place, keeping its value, void flag and typed text, so callers should assign
        /// the result back.
        /// </summary>
        public static Data GetInitializedData(this Data data, string symbol, EnumDataType type, bool isPerUnit = false)
        {
            Data tmpData;
            if (data == null)
            {
                tmpData = new Data(symbol, type, isPerUnit);
            }
            else
            {
                tmpData = data;
                tmpData.DataTypeName = type;
                tmpData.IsPerLinearUnitData = isPerUnit;
                tmpData.Name = symbol;
            }
            return tmpData;
        }

        public static Data GetInitializedData(this Data data, string symbol, double value, EnumDataType type, bool isPerUnit = false)
        {
            Data tmpData = GetInitializedData(data, symbol, type, isPerUnit);
            // Assigning Value makes the result non-void and clears its typed text.
            tmpData.Value = value;
            return tmpData;
        }

        /// <summary>Interprete la chaîne d'entrée (2,3 , 2.3, 9999999, 1.4E5, sin(36)/2)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>2.3, 2.3, 9999999, 140000.0, 2.799790508033282E-002</returns>
        public static string EvalCalculInputFormulas(string input)
        {
            try
            {
                double doubleValue;
                // Traitement spécial des Décimales qui doivent être acceptées soit par un point, soit par une virgule
                var currentDecimalSeparatorAsChar = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Only for cultures whose separator is not a dot: every dot becomes the local
                // separator, so in a comma culture 2.3 and 2,3 both parse as 2.3.
                if (currentDecimalSeparatorAsChar != '.')
                {
                    // En dehors du Français, les décimales ne peuvent être saisies que par des virgules.
                    // En Français, on accepte à la fois le point et la virgule (mais non une valeur mixte)
                    input = input.Trim().Replace('.', currentDecimalSeparatorAsChar);
                }
                // A plain number comes back as text in the current culture, unchanged apart from
                // the separator swap above.
                if (double.TryParse(input, out doubleValue))
                {
                    // C'est une valeur numérique, c'est ok
                    return input;
                }

                // Otherwise the text is evaluated as a formula and the result is written with the
                // invariant dot separator; any exception, from the evaluator or earlier, returns
                // the input as modified so far.
                return StringToFormula.EvalWithException(input).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Interprétation impossible, on renvoi input tel quel
                return input;
            }
        }
        #endregion

        #region GetMinOrMaxData

        public static Data GetMinOrMaxData(Data data1, Data data2, bool wantMax = true)
        {
            // A null or void operand yields the other one as is, so the result can still be null
            // or void when both are.
            if (data1 == null)
            {
                return data2;
            }
            if (data1.IsVoid)
            {
                return data2;
            }
            if (data2 == null)
            {
                return data1;
            }
            if (data2.IsVoid)
            {
                return data1;
            }
            // Magnitudes are compared with the sign ignored, and ties return data1; e.g. -5 and 3
            // give -5 for the maximum and 3 for the minimum.
            if (wantMax)
            {
                if (Math.Abs(data2.Value) > Math.Abs(data1.Value))
                {
                    return data2;
                }
                return data1;
            }
            if (Math.Abs(data2.Value) < Math.Abs(data1.Value))
            {
                return data2;
            }
            return data1;
        }
        #endregion

        public static bool IsNullOrVoid(this Data data)
        {
            return data == null || data.IsVoid;
        }

        #region Check Data format

        /// <summary>
        /// errorMessages, when given, receives every key added to data.ErrorMessages but is never
        /// cleared here, so it accumulates across calls.
        /// </summary>
        public static Data CheckDataFormat(this Data data, ErrorMessages errorMessages = null)
        {
            return CheckDataFormatBase(data, errorMessages);
        }

        /// <summary>
        /// Clears the data's own errors, then returns null on failure or the Data holding the
        /// validated value; the original keeps its old Value, so callers must use the result.
        /// </summary>
        private static Data CheckDataFormatBase(Data data, ErrorMessages errorMessages)
        {
            if (data == null)
            {
                return null;
            }
            Data newData = data; 
            data.ErrorMessages.Clear();
            // A mandatory field whose typed text is empty, as in a new Data, fails with the
            // required-field key in both lists.
            if (data.IsMandatoryField && data.InputString == String.Empty)
            {
                if (errorMessages != null)
                {
                    errorMessages.Add("CommonErrors.ErreurChampObligatoire");
                }
                data.ErrorMessages.Add("CommonErrors.ErreurChampObligatoire");
                newData = null;
            }
            else
            {
                // A null InputString means nothing new was typed, and data itself is returned.
                if (data.InputString != null)
                {
                    Data inputData;
                    data.TrySetValueFromDisplay(data.InputString, out inputData);
                    if (inputData == null)
                    {
                        if (errorMessages != null)
                        {
                            errorMessages.Add("CommonErrors.ErreurFormat");
                        }
                        data.ErrorMessages.Add("CommonErrors.ErreurFormat");
                        // On a parse failure InputString is kept, so the user's text is still
                        // displayed.
                        return null;
                    }
                    newData = inputData;
                    // Copied explicitly because CopyFrom skips this flag when the source is void.
                    newData.IsPerLinearUnitData = data.IsPerLinearUnitData;
                    // Clearing the pending text on the original marks it as consumed.
                    data.InputString = null;
                }
            }
            return newData;
        } 
        #endregion

        public static Data GetMaxAbsoluteValueFromDatas(Data[] data)
        {
            // An empty array returns this new void Data.
            var returnData = new Data();
            var maxValue = double.NaN;
            foreach (var d in data)
            {
                // double.NaN.Equals(double.NaN) is true, unlike ==, so this seeds the maximum from
                // the first element.
                if (maxValue.Equals(double.NaN))
                {
                    maxValue = Math.Abs(d.ValueForChartControl);
                }
                maxValue = Math.Max(maxValue, Math.Abs(d.ValueForChartControl));
                // Compares converted, rounded chart values; on ties the later element wins, e.g.
                // 3, -7, 7 returns the third.
                if (maxValue == Math.Abs(d.ValueForChartControl))
                {
                    returnData = d;
                }
            }
            return returnData;
        }
        #endregion
    }
}
