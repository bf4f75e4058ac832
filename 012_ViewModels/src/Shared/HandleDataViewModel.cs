/*
 * Base for editing view models that turn typed text into values, validate them and expose
 * per-field messages through IDataErrorInfo. Each SetProperty or SetPropertyNew call converts the
 * text, reports the edit to the MonitoredUndo change factory, then runs a CheckFieldInError
 * overload that adds, replaces or removes the entry in _errors under the field's name. The string
 * indexer reads that same dictionary for bound controls. A failing value makes the setter return
 * the caller's nullValue. Bounds come either from explicit Length values or from ValidationData
 * looked up per DataValueType on the sheet pile provider, and scenario data is reachable only
 * after SetProjectContext supplies the scenario manager.
 */
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Logging;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Providers.Conversion;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using UnitsNet;

namespace ViewModels.Shared
{
    public abstract class HandleDataViewModel<TScenario> : UndoRedoViewModel, IDataErrorInfo, IHandleDataViewModel<TScenario>
         where TScenario : class, IScenario
    {
        /// <summary>
        /// Data provider resolved by the shorter constructor; it is null in design mode.
        /// </summary>
        protected IDataProvider _dataProvider;

        /// <summary>
        /// Registration token, replaced by SetToken when called from the constructor and from
        /// Register.
        /// </summary>
        protected RegisterToken Token;
        private int _zIndex;

        public abstract void ResetValues();

        public abstract void SyncWithModel();

        /// <summary>
        /// Resolves the sheet pile provider and the data provider from the service locator. In
        /// design mode it passes null for both, so the designer needs no container. It then chains
        /// to the full constructor.
        /// </summary>
        public HandleDataViewModel(IMessenger messenger = null, RegisterToken token = RegisterToken.None)
            : this(IsInDesignModeStatic ? null : CommonServiceLocator.ServiceLocator.Current.GetInstance<ISheetPileProvider>(),
                   messenger,
                   IsInDesignModeStatic ? null : CommonServiceLocator.ServiceLocator.Current.GetInstance<IDataProvider>(),
                   token)
        {
            
        }

        /// <summary>
        /// Current validation message per field name; a name has at most one entry, and an entry
        /// exists only while that field is in error.
        /// </summary>
        protected Dictionary<string, string> _errors = new Dictionary<string, string>();

        /// <summary>
        /// Stores both providers as given; a null provider makes validation fall back to
        /// ValidationData.DefaultValidationData.
        /// </summary>
        public HandleDataViewModel(ISheetPileProvider provider, IMessenger messenger, IDataProvider dataProvider, RegisterToken token) : base(messenger)
        {
            _provider = provider;
            _dataProvider = dataProvider;

            SetToken(token);
        }


        /// <summary>
        /// Runs the action on this instance only; overrides can extend it to nested view models.
        /// </summary>
        protected virtual void ApplyToChildren(Action<IHandleDataViewModel<TScenario>> func)
        {
            func(this);
        }

        public virtual void CloseHelpPopups()
        {
        }

        public virtual void ConnectToMessenger()
        {
        }

        public void SetToken(RegisterToken token)
        {
            Token = token;
        }

        #region "Properties"

        public ISheetPileProvider _provider { get; set; }

        /// <summary>
        /// Looked up from the service locator on every access rather than cached.
        /// </summary>
        protected IConversionProvider _conversionProvider { get { return CommonServiceLocator.ServiceLocator.Current.GetInstance<IConversionProvider>(); } }

        public IScenarioManager<TScenario> _scenarioManager { get; set; }

        /// <summary>
        /// Reads from the current scenario without null checks, so SetProjectContext must first
        /// have supplied a manager with a current scenario.
        /// </summary>
        public Common.Enums.ElevationDefinitionType ElevationDefinition
        {
            get
            {
                return _scenarioManager.CurrentScenario.ElevationDefinition;
            }
        }

        /// <summary>
        /// Picks HeadWall when the manager's WallDisplayType is HeadWall and AnchorWall otherwise;
        /// with no manager or no scenario the null-conditional chain yields null.
        /// </summary>
        protected virtual IWall _wall
        {
            get
            {
                if (_scenarioManager?.WallDisplayType == WallDisplayType.HeadWall)
                    return _scenarioManager?.CurrentScenario?.HeadWall;

                return _scenarioManager?.CurrentScenario?.AnchorWall;
            }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Only replaces the stored token; no messenger registration happens here.
        /// </summary>
        public virtual void Register(RegisterToken token)
        {
            SetToken(token);
        }

        #endregion

        #region "Protected Methods"

        /// <summary>
        /// Converts valueFrom with convertTo, then checks it against the ValidationData bounds for
        /// valueType. Example: with a maximum of 10, text 12 records the error under valueName and
        /// returns nullValue, while text 7 clears any error and returns 7.
        /// </summary>
        protected T SetProperty<T>(string valueFrom, T valueTo, string previewValue, string valueName, DataValueType valueType, T nullValue, Func<string, T> convertTo, Func<T, bool> isNan, string errorMessage = null) where T : IComparable<T>
        {
            if (errorMessage == null)
            {
                errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
            }
            Logging.Trace("Changing " + valueName + " from " + previewValue + " to " + valueFrom);

            T result = valueTo;
            T value = convertTo(valueFrom);

            // The change is reported to the undo factory before validation, so text that is then
            // rejected is reported as well.
            DefaultChangeFactory.Current.OnChanging(this, valueName, previewValue, valueFrom, valueName + " Changed");

            if (CheckFieldInError(valueName, value, convertTo, isNan, valueType, errorMessage))
            {
                return nullValue;
            }

            // Keeps valueTo when it compares equal to the converted value; otherwise it takes the
            // converted value.
            if (valueTo.CompareTo(value) != 0)
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Same flow as the overload above, but the range limits are the given Length values
        /// instead of ValidationData.
        /// </summary>
        protected T SetProperty<T>(string valueFrom, T valueTo, string previewValue, string valueName, T nullValue, Func<string, T> convertTo, Func<T, bool> isNan, Length minValue, Length maxValue, string errorMessage = null) where T : IComparable<T>
        {
            if (errorMessage == null)
            {
                errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
            }
            Logging.Trace("Changing " + valueName + " from " + previewValue + " to " + valueFrom);

            T result = valueTo;
            T value = convertTo(valueFrom);

            DefaultChangeFactory.Current.OnChanging(this, valueName, previewValue, valueFrom, valueName + " Changed");

            if (CheckFieldInError(valueName, value, isNan, minValue, maxValue, errorMessage))
            {
                return nullValue;
            }

            if (valueTo.CompareTo(value) != 0)
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Flags the field when isNan holds, when minValue.CompareTo(value) returns 1, or when
        /// maxValue.CompareTo(value) returns -1. Otherwise it removes the field's entry. Returns
        /// true for an error.
        /// </summary>
        protected bool CheckFieldInError<T>(string valueName, T value, Func<T, bool> isNan, Length minValue, Length maxValue, string errorMessage = null) where T : IComparable<T>
        {
            if (errorMessage == null)
            {
                errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
            }
            
            if (isNan(value) || minValue.CompareTo(value) == 1 || maxValue.CompareTo(value) == -1)
            {
                if (!_errors.TryGetValue(valueName, out _))
                {
                    // When HasPlaceholder reports placeholders, the message is formatted with
                    // minValue as argument 0 and maxValue as argument 1; otherwise it is stored as
                    // is.
                    if (errorMessage.HasPlaceholder())
                        _errors.Add(valueName, string.Format(errorMessage, minValue, maxValue));
                    else
                        _errors.Add(valueName, errorMessage);
                }
                else
                {
                    if (errorMessage.HasPlaceholder())
                        _errors[valueName] = string.Format(errorMessage, minValue, maxValue);
                    else
                        _errors[valueName] = errorMessage;
                }
                return true;
            }
            else
            {
                // Removing a name that has no entry does nothing, so valid input can always clear
                // unconditionally.
                _errors.Remove(valueName);
            }

            return false;
        }

        /// <summary>
        /// Falls back to ValidationData.DefaultValidationData when no sheet pile provider is set,
        /// as in design mode.
        /// </summary>
        public ValidationData GetValidationData(DataValueType dataValueType)
        {
            if (_provider == null)
                return ValidationData.DefaultValidationData;
            else
                return _provider.GetValidationData(dataValueType);
        }

        /// <summary>
        /// Each bound is checked only when its double form for CurrentSystemUnit is not NaN, so a
        /// NaN bound leaves that side open. The bound text is converted with the same convertTo as
        /// the input. Example: a NaN minimum and a maximum of 10 reject 11 but accept -5.
        /// </summary>
        protected bool CheckFieldInError<T>(string valueName, T value, Func<string, T> convertTo, Func<T, bool> isNan, DataValueType valueType, string errorMessage = null) where T : IComparable<T>
        {
            if (errorMessage == null)
            {
                errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
            }

            var validationData = GetValidationData(valueType);

            if (isNan(value) || (!double.IsNaN(validationData.MinValueDouble(CurrentSystemUnit)) && convertTo(validationData.MinValue(CurrentSystemUnit)).CompareTo(value) == 1) ||
                (!double.IsNaN(validationData.MaxValueDouble(CurrentSystemUnit)) && convertTo(validationData.MaxValue(CurrentSystemUnit)).CompareTo(value) == -1))
            {
                if (!_errors.TryGetValue(valueName, out _))
                {
                    if (errorMessage.HasPlaceholder())
                        _errors.Add(valueName, string.Format(errorMessage, validationData.MinValue(CurrentSystemUnit), validationData.MaxValue(CurrentSystemUnit)));
                    else
                        _errors.Add(valueName, errorMessage);
                }
                else
                {
                    if (errorMessage.HasPlaceholder())
                        _errors[valueName] = string.Format(errorMessage, validationData.MinValue(CurrentSystemUnit), validationData.MaxValue(CurrentSystemUnit));
                    else
                        _errors[valueName] = errorMessage;
                }
                return true;
            }
            else
            {
                _errors.Remove(valueName);
            }

            return false;
        }

        /// <summary>
        /// The caller decides validity; ValidationData is fetched only to fill the message
        /// placeholders with the bounds for valueType.
        /// </summary>
        protected bool CheckFieldInError(string valueName, bool isValid, DataValueType valueType, string errorMessage = null)
        {
            if (errorMessage == null)
            {
                errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
            }

            var validationData = _provider != null ? _provider.GetValidationData(valueType) : ValidationData.DefaultValidationData;

            if (!isValid)
            {
                if (!_errors.TryGetValue(valueName, out _))
                {
                    if (errorMessage.HasPlaceholder())
                        _errors.Add(valueName, string.Format(errorMessage, validationData.MinValue(CurrentSystemUnit), validationData.MaxValue(CurrentSystemUnit)));
                    else
                        _errors.Add(valueName, errorMessage);
                }
                else
                {
                    if (errorMessage.HasPlaceholder())
                        _errors[valueName] = string.Format(errorMessage, validationData.MinValue(CurrentSystemUnit), validationData.MaxValue(CurrentSystemUnit));
                    else
                        _errors[valueName] = errorMessage;
                }
                return true;
            }
            else
            {
                _errors.Remove(valueName);
            }

            return false;
        }

        /// <summary>
        /// Same as the overload taking the previous text, read here from the property getter.
        /// </summary>
        protected T SetPropertyNew<T>(string valueFrom, T valueTo, Func<string> previewValue, string valueName, DataValueType valueType, T nullValue, Func<T, bool> isValid, string errorMessage = null) where T : struct, IComparable<T>
        {
            // previewValue is evaluated once, before any conversion or logging.
            return SetPropertyNew(valueFrom, valueTo, previewValue(), valueName, valueType, nullValue, isValid, errorMessage);
        }

        /// <summary>
        /// Converts through the conversion item registered for valueType, which must be a
        /// ConversionItem&lt;T&gt;; otherwise the as-cast yields null and the conversion call
        /// throws.
        /// </summary>
        protected T SetPropertyNew<T>(string valueFrom, T valueTo, string previewValue, string valueName, DataValueType valueType, T nullValue, Func<T, bool> isValid, string errorMessage = null) where T : struct, IComparable<T>
        {
            if (errorMessage == null)
            {
                errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
            }

            Logging.Trace("Changing " + valueName + " from " + previewValue + " to " + valueFrom);
            var convert = _conversionProvider.Get(valueType) as ConversionItem<T>;

            T result = valueTo;
            // The text is read in the units of CurrentSystemUnit.
            T value = convert.ToStringItem(valueFrom, CurrentSystemUnit);

            DefaultChangeFactory.Current.OnChanging(this, valueName, previewValue, valueFrom, valueName + " Changed");

            // Validity comes only from isValid; ValidationData serves only the message
            // placeholders.
            if (CheckFieldInError(valueName, isValid(value), valueType, errorMessage))
            {
                return nullValue;
            }

            if (valueTo.CompareTo(value) != 0)
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Flags the field when IsNan holds; it does no range check and returns nothing.
        /// </summary>
        protected void CheckFieldInError<T>(string valueName, T value, Func<T, bool> IsNan, string errorMessage = null)
        {
            SetFieldInError(valueName, IsNan(value), errorMessage);
        }

        /// <summary>
        /// Unlike the overloads above, an existing message is kept rather than replaced, and
        /// placeholders are not formatted.
        /// </summary>
        protected void SetFieldInError(string valueName, bool isInError, string errorMessage = null)
        {
            if (isInError)
            {
                if (errorMessage == null)
                {
                    errorMessage = LanguageProvider.GetError("DataInputStandardErrorMessage");
                }

                if (!_errors.TryGetValue(valueName, out _))
                {
                    _errors.Add(valueName, errorMessage);
                }
            }
            else
            {
                _errors.Remove(valueName);
            }
        }

        #endregion

        /// <summary>
        /// Must run before any member that reads the scenario, such as ElevationDefinition or
        /// _wall.
        /// </summary>
        public virtual void SetProjectContext(IScenarioManager<TScenario> project)
        {
            _scenarioManager = project;
        }

        /// <summary>
        /// Drops every messenger registration held by this instance; does nothing when there is no
        /// messenger.
        /// </summary>
        public virtual void DisconnectFromMessenger()
        {
            Messenger?.Unregister(this);
        }

        /// <summary>
        /// There is no object-level error; messages exist only per property, through the indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Returns an empty string for fields without an entry, which WPF treats as valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (_errors.TryGetValue(columnName, out string result))
                {
                    return result;
                }

                return "";
            }
        }

        /// <summary>
        /// Raises a change on every set, even when the value is unchanged.
        /// </summary>
        public int ZIndex
        {
            get { return _zIndex; }
            set
            {
                _zIndex = value;
                RaisePropertyChanged(() => ZIndex);
            }
        }
    }
}
