/*
 * Provides the base for validators: a subclass checks its own fields in InternalValidated, and
 * IsValidated runs that first. It then uses reflection to find each public property holding
 * another validator or a sequence of them, validates those too and appends their messages to
 * Errors. CheckField tests one number against the metric minimum and maximum from the provider's
 * ValidationData, or against a default range when there is no provider. ValidationData stores each
 * default, minimum and maximum as text for metric and imperial units and caches a parsed double
 * whenever a value is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Business.Interfaces;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Business.Shared.Interface;

namespace Business.Shared.Validation
{
    public abstract class Validatable<T, TScenario> : IValidatable<T, TScenario> 
        where T : class
        where TScenario : IScenario
    {
        protected ISheetPileProvider _provider;

        /// <summary>
        /// Set once in the constructor; subclasses cast it to the interface they check.
        /// </summary>
        protected T Item { get; }
        public abstract bool InternalValidated();
        public Validatable(T item, ISheetPileProvider provider)
        {
            Item = item;
            _provider = provider;
        }

        public bool IsValidated()
        {
            bool validated = true;
            // A fresh list is made on each call, before InternalValidated adds to it, so messages
            // from an earlier run are dropped.
            Errors = new List<string>();

            if (!InternalValidated())
                validated = false;

            // Only public properties are visited, so the protected Item is not, and Errors, a list
            // of strings, matches neither test. The runtime does not promise declaration order
            // here, so child messages may come in any property order.
            foreach (var property in GetType().GetProperties())
            {
                var value = property.GetValue(this, null);
                if (value is IValidatable)
                {
                   if (!(value as IValidatable).IsValidated())
                   {
                       // Concat with ToList makes a new list, so a reference to Errors taken
                       // earlier does not see the children's messages.
                       Errors = Errors.Concat((value as IValidatable).Errors).ToList();
                       validated = false;
                   }
                }
                else if (value is IEnumerable<IValidatable>)
                {
                    // Every element is validated even after one fails, and a null element would
                    // throw here.
                    foreach (var valueResult in value as IEnumerable<IValidatable>)
                    {
                        if (!valueResult.IsValidated())
                        {
                            Errors = Errors.Concat(valueResult.Errors).ToList();
                            validated = false;
                        }
                    }
                }
            }

            return validated;
        }

        public List<string> Errors { get; protected set; }

        protected bool CheckField(DataValueType type, double value, Func<double, double> convert = null)
        {
            // Without a provider, the range falls back to Constants.DefaultMinValue and
            // Constants.DefaultMaxValue.
            var dataValidation = _provider != null ?_provider.GetValidationData(type) : ValidationData.DefaultValidationData;

            // Bounds are always read in metric units and passed through convert when one is given.
            // NaN input fails, a NaN bound puts no limit on its side, and a value equal to a bound
            // passes. For example, with a range of 0 to 10, 10 passes and 10.5 fails.
            if (double.IsNaN(value) ||
                (!double.IsNaN(dataValidation.MinValueDouble(UnitSystem.Metric)) && value < (convert != null ? convert(dataValidation.MinValueDouble(UnitSystem.Metric)) : dataValidation.MinValueDouble(UnitSystem.Metric)))
                || (!double.IsNaN(dataValidation.MaxValueDouble(UnitSystem.Metric)) && value > (convert != null ? convert(dataValidation.MaxValueDouble(UnitSystem.Metric)) : dataValidation.MaxValueDouble(UnitSystem.Metric))))
                return false;
            return true;
        }
    }

    public class ValidationData
    {
        /// <summary>
        /// A new object is built on every read, so changing one does not affect later reads.
        /// </summary>
        public static ValidationData DefaultValidationData
        {
            get
            {
                return new ValidationData(("0"),("0"),
                    Constants.DefaultMinValue.ToString(), Constants.DefaultMinValue.ToString(),
                    Constants.DefaultMaxValue.ToString(), Constants.DefaultMaxValue.ToString());
            }
        }

        private double _defaultValueDoubleImperial;
        private string _defaultValueImperial;
        private double _defaultValueDoubleMetric;
        private string _defaultValueMetric;

        /// <summary>
        /// Arguments come in pairs, metric then imperial, for the default, the minimum and the
        /// maximum.
        /// </summary>
        public ValidationData(string defaultValueMetric, string defaultValueImperial, string minValueMetric,
            string minValueImperial, string maxValueMetric, string maxValueImperial)
        {
            // A null string leaves its cached double at 0.0, because the setter sees it as equal
            // to the unset field and returns early.
            DefaultValueMetric = defaultValueMetric;
            DefaultValueImperial = defaultValueImperial;
            MinValueMetric = minValueMetric;
            MinValueImperial = minValueImperial;
            MaxValueMetric = maxValueMetric;
            MaxValueImperial = maxValueImperial;
        }

        public string DefaultValueImperial
        {
            get { return _defaultValueImperial; }
            set
            {
                if (value == _defaultValueImperial)
                    return;
                _defaultValueImperial = value;
               // Parsing uses the current culture. Text that fails to parse caches 0.0, so an
               // unreadable bound acts as a limit of zero rather than as no limit.
               if (double.TryParse(_defaultValueImperial, out double valueAsDouble))
                    _defaultValueDoubleImperial = valueAsDouble;
                else
                    _defaultValueDoubleImperial = 0.0;
            }
        }

        public string DefaultValueMetric
        {
            get { return _defaultValueMetric; }
            set
            {
                if (value == _defaultValueMetric)
                    return;
                _defaultValueMetric = value;
                if (double.TryParse(_defaultValueMetric, out double valueAsDouble))
                    _defaultValueDoubleMetric = valueAsDouble;
                else
                    _defaultValueDoubleMetric = 0.0;
            }
        }

        /// <summary>
        /// Returns the cached number and never parses the text again.
        /// </summary>
        public double DefaultValueDouble(UnitSystem system)
        {
            return system == UnitSystem.Metric ? _defaultValueDoubleMetric : _defaultValueDoubleImperial;
        }

        public string DefaultValue(UnitSystem system)
        {
            return system == UnitSystem.Metric ? DefaultValueMetric : DefaultValueImperial;
        }

        private double _minValueImperialDouble;
        private string _minValueImperial;
        private double _minValueMetricDouble;
        private string _minValueMetric;

        public string MinValueImperial
        {
            get { return _minValueImperial; }
            set
            {
                if (value == _minValueImperial)
                    return;
                _minValueImperial = value;
               if (double.TryParse(_minValueImperial, out double valueAsDouble))
                    _minValueImperialDouble = valueAsDouble;
                else
                    _minValueImperialDouble = 0.0;
            }
        }

        public string MinValueMetric
        {
            get { return _minValueMetric; }
            set
            {
                if (value == _minValueMetric)
                    return;
                _minValueMetric = value;
                if (double.TryParse(_minValueMetric, out double valueAsDouble))
                    _minValueMetricDouble = valueAsDouble;
                else
                    _minValueMetricDouble = 0.0;
            }
        }

        public string MinValue(UnitSystem system)
        {
            return system == UnitSystem.Metric ? MinValueMetric : MinValueImperial;
        }

        public double MinValueDouble(UnitSystem system)
        {
            return system == UnitSystem.Metric ? _minValueMetricDouble : _minValueImperialDouble;
        }

        private double _maxValueImperialDouble;
        private string _maxValueImperial;
        private double _maxValueMetricDouble;
        private string _maxValueMetric;

        public string MaxValueImperial
        {
            get { return _maxValueImperial; }
            set
            {
                if (value == _maxValueImperial)
                    return;
                _maxValueImperial = value;
                if (double.TryParse(_maxValueImperial, out double valueAsDouble))
                    _maxValueImperialDouble = valueAsDouble;
                else
                    _maxValueImperialDouble = 0.0;
            }
        }

        public string MaxValueMetric
        {
            get { return _maxValueMetric; }
            set
            {
                if (value == _maxValueMetric)
                    return;
                _maxValueMetric = value;
                if (double.TryParse(_maxValueMetric, out double valueAsDouble))
                    _maxValueMetricDouble = valueAsDouble;
                else
                    _maxValueMetricDouble = 0.0;
            }
        }

        public string MaxValue(UnitSystem system)
        {
            return system == UnitSystem.Metric ? MaxValueMetric : MaxValueImperial;
        }

        public double MaxValueDouble(UnitSystem system)
        {
            return system == UnitSystem.Metric ? _maxValueMetricDouble : _maxValueImperialDouble;
        }
    }
}
