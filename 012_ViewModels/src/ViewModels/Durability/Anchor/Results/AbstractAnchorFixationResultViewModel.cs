/*
 * Base view model for an anchor or bolt fixation result. It wraps an anchor fixation check and
 * builds display strings from it. Subclasses supply whether the item is a bolt, its validity and
 * its result category. Title joins a localized heading, the anchorage number and the head-wall
 * height, and it is re-raised when a language-change message arrives or when Update runs.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public abstract class AbstractAnchorFixationResultViewModel : HandleConversionViewModel<IDurabilityScenario>,
        IAbstractAnchorFixationResultViewModel
    {
        #region Constructors

        public AbstractAnchorFixationResultViewModel() : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Registers for language-change messages on the given messenger, so this constructor needs
        /// a non-null messenger; the parameterless constructor registers nothing.
        /// </summary>
        public AbstractAnchorFixationResultViewModel(IMessenger messenger, IAbstractAnchorFixationCheck result) : base(messenger)
        {
            Result = result;

            messenger.Register<OnChangeLanguageMessage>(this, x => { ChangeLanguage(); });
        }
        #endregion

        /// <summary>
        ///     The result property
        /// </summary>
        public IAbstractAnchorFixationCheck Result { get; protected set; }

        /// <summary>
        /// Gives "red" only when a fixation context exists and its loss of diameter is above zero.
        /// For example, 0.5 gives "red", while 0 or a missing context gives "ini".
        /// </summary>
        public string RedOrIni => Result?.AnchorFixationContext != null && Result.AnchorFixationContext.LossOfDiameter > 0 ? "red" : "ini";

        public string Errors => Result?.Errors?.ToMultiLineString();

        /// <summary>
        /// Head-wall height, held in meters, converted to the current unit system with two
        /// decimals; empty when there is no result. The new modifier hides a base member of the
        /// same name inside this class.
        /// </summary>
        private new string Z => Result == null ? "" : UnitsNet.Length.FromMeters(Result.Anchorage.ZHeadWall).FromMetersOrFeet(CurrentSystemUnit, "F2", "F2");
        public string Title => (IsBolt ? LanguageProvider.Get("BoltNumericalDetails") : LanguageProvider.Get("AnchorNumericalDetails")) + $"{Result?.Anchorage.Number} (z = {Z} {UnitHandler.Instance.UnitMOrFt})";

        public abstract ResultsComputationType ResultsComputationType { get; }

        public abstract bool Valid { get; }

        public string AnchorOrBoltUnit => IsBolt ? UnitHandler.Instance.KNOrKipsPerBolt : UnitHandler.Instance.KNOrKipsPerAnchor;

        public abstract bool IsBolt { get; }

        #region Private Methods

        private void ChangeLanguage()
        {
            RaisePropertyChanged("Title");
        }

        #endregion

        public override void Update()
        {
            RaisePropertyChanged("IsBolt");
            RaisePropertyChanged("Title");
            RaisePropertyChanged("AnchorOrBoltUnit");
            RaisePropertyChanged("RedOrIni");
        }
    }
}
