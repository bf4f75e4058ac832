/*
 * Wraps the force and moment Data of an anchorage result together with a formatter that decides
 * how the result is displayed and which of the two values stands for it in a synthesis. Both
 * values and the formatter are fixed at construction, and GetEmpty and GetMax build new instances
 * instead of changing this one. IsEmpty treats a missing value and a void value alike.
 */
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using System.Diagnostics;

namespace KReaBusinessLibrary.Resultats
{
    public class ResultatsEffortsAncrage
    {
        private readonly IAnchorResultFormater Formater;

        /// <summary>
        /// Builds a value-less counterpart with the same data types, per-length flags and
        /// formatter, using an empty name. A null Effort or Moment in the source stays null in the
        /// copy.
        /// </summary>
        public static ResultatsEffortsAncrage GetEmpty(ResultatsEffortsAncrage from) => new ResultatsEffortsAncrage(from.Effort == null ? null : new Data("", from.Effort.DataTypeName, from.Effort.IsPerLinearUnitData), from.Moment == null ? null : new Data("", from.Moment.DataTypeName, from.Moment.IsPerLinearUnitData), from.Formater);

        public ResultatsEffortsAncrage(Data effort, Data moment, IAnchorResultFormater formater)
        {
            Formater = formater;
            Effort = effort;
            Moment = moment;
        }

        public bool IsEmpty => (Effort == null || Effort.IsVoid) && (Moment == null || Moment.IsVoid);

        public Data Effort { get; }

        public Data Moment { get; }

        /// <summary>
        /// Without a formatter this returns an empty string instead of calling one.
        /// </summary>
        public string GetDisplayString(KReaAction action)
        {
            Debug.Assert(Formater != null, nameof(Formater) + " != null");
            if (Formater != null)
            {
                return Formater.GetDisplayString(action, this);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns Effort when the formatter's ShowForceOnSynthesis is set, otherwise Moment.
        /// Returns null when there is no formatter.
        /// </summary>
        public Data GetSynthesisData()
        {
            Debug.Assert(Formater != null, nameof(Formater) + " != null");
            if (Formater != null)
            {
                return Formater.ShowForceOnSynthesis ? Effort : Moment;
            }

            return null;
        }

        public override string ToString() => GetSynthesisData().ToString();

        public bool ShowMomentOnSynthesis => Formater?.ShowMomentOnSynthesis == true;

        public bool ShowForceOnSynthesis => Formater?.ShowForceOnSynthesis == true;

        /// <summary>
        /// Only Effort is compared. The result keeps this instance's Moment and formatter whatever
        /// the other side holds. A null comparedValue yields a new wrapper around this instance's
        /// own Data objects.
        /// </summary>
        public ResultatsEffortsAncrage GetMax(ResultatsEffortsAncrage comparedValue) => comparedValue != null ? new ResultatsEffortsAncrage(DataHelper.GetMinOrMaxData(Effort, comparedValue.Effort, true), Moment, Formater) : new ResultatsEffortsAncrage(Effort, Moment, Formater);
    }
}
