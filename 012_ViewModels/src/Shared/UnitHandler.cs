/*
 * Supplies unit label strings for bindings from a single shared instance. Each label is recomputed
 * on every read from the static CurrentSystemUnit: the metric text when it is Metric, and the
 * imperial text for any other value. Plain labels use Unicode superscripts; the Latex group uses
 * caret notation. Because nothing is cached, bindings refresh only when Update raises change
 * notifications. The constructor wires Update to OnChangeLanguageMessage, since two labels embed
 * localized words. The data-handling overrides are empty.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using CommonServiceLocator;
using Common.Language;

namespace ViewModels.Shared
{
    public class UnitHandler : HandleConversionViewModel<IDurabilityScenario>
    {
        #region "Fields"

        /// <summary>
        /// Created on the first read of Instance and reused after that for the life of the process.
        /// </summary>
        private static UnitHandler _instance;
        
        #endregion

        #region "Constructors"
        /// <summary>
        /// Private, so Instance is the only way to obtain one; it passes RegisterToken.All to the
        /// base.
        /// </summary>
        private UnitHandler(IMessenger messenger) :
         base(messenger, RegisterToken.All)
        {
            // A language change re-raises every label, which refreshes the localized anchor and
            // bolt texts.
            Messenger.Register<OnChangeLanguageMessage>(this, x =>
            {
                Update();
            });
        }
        #endregion

        #region "Properties"

        public static UnitHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The messenger comes from the service locator on first access.
                    _instance = new UnitHandler(ServiceLocator.Current.GetInstance<IMessenger>());
                }

                return _instance;
            }
        }

        #region Non Latex
        /// <summary>
        /// Example: Metric gives kN/m³, and any other unit system gives lbf/ft³.
        /// </summary>
        public string UnitKNOrLbfPerLength3 => CurrentSystemUnit == UnitSystem.Metric ? "kN/m³" : "lbf/ft³";

        public string UnitKNOrLbfPerLength2 => CurrentSystemUnit == UnitSystem.Metric ? "kN/m²" : "lbf/ft²";

        public string MegaNewtonPerM3 => CurrentSystemUnit == UnitSystem.Metric ? "MN/m³" : "kips/ft³";

        public string MegaNewtonOrKips => CurrentSystemUnit == UnitSystem.Metric ? "MN" : "kips";

        /// <summary>
        /// Appends the localized word for key Anchor_, so the text depends on the language as well
        /// as on the unit system.
        /// </summary>
        public string KNOrKipsPerAnchor => CurrentSystemUnit == UnitSystem.Metric ?
            "kN/" + LanguageProvider.Get("Anchor_") :
            "kips/" + LanguageProvider.Get("Anchor_");

        /// <summary>
        /// Same pattern with the localized word for key Bolt_.
        /// </summary>
        public string KNOrKipsPerBolt => CurrentSystemUnit == UnitSystem.Metric ?
            "kN/" + LanguageProvider.Get("Bolt_") :
            "kips/" + LanguageProvider.Get("Bolt_");

        public string KNOrKips => CurrentSystemUnit == UnitSystem.Metric ? "kN" : "kips";

        public string KiloNewtonM2PerMeterOrKipsFt2PerFeet => CurrentSystemUnit == UnitSystem.Metric ? "kNm²/m" : "kips*ft²/ft";

        public string MegaPascalOrKsi => CurrentSystemUnit == UnitSystem.Metric ? "MPa" : "ksi";

        public string UnitKNOrKips => CurrentSystemUnit == UnitSystem.Metric ? "kN/m" : "kips/ft";

        public string UnitKNmOrKipsFt => CurrentSystemUnit == UnitSystem.Metric ? "kNm/m" : "kips*ft/ft";

        public string KNmOrKipsFt => CurrentSystemUnit == UnitSystem.Metric ? "kNm" : "kips*ft";

        public string UnitMOrFt => CurrentSystemUnit == UnitSystem.Metric ? "m" : "ft";

        public string UnitMmOrInch => CurrentSystemUnit == UnitSystem.Metric ? "mm" : "in";

        public string UnitMmOrMils => CurrentSystemUnit == UnitSystem.Metric ? "mm" : "mils";

        public string UnitKmOrMiles => CurrentSystemUnit == UnitSystem.Metric ? "km" : "mi";

        public string UnitCmOrInch2 => CurrentSystemUnit == UnitSystem.Metric ? "cm²" : "in²";

        public string UnitCmOrInch2PerMeterOrFeet => CurrentSystemUnit == UnitSystem.Metric ? "cm²/m" : "in²/ft";

        public string UnitCmOrInch3 => CurrentSystemUnit == UnitSystem.Metric ? "cm³/m" : "in³/ft";

        public string UnitCmOrInch4 => CurrentSystemUnit == UnitSystem.Metric ? "cm⁴/m" : "in⁴/ft";

        public string UnitKgOrLbPerMOrFt => CurrentSystemUnit == UnitSystem.Metric ? "kg/m²" : "lb/ft²";

        public string UnitTonOrShortTon => CurrentSystemUnit == UnitSystem.Metric ? "t" : "net t";

        public string UnitTonPerMeter => CurrentSystemUnit == UnitSystem.Metric ? "t/m" : "net t/ft";
        #endregion

        #region Latex

        /// <summary>
        /// Same metric or imperial choice, with exponents written after a caret instead of as
        /// superscript characters.
        /// </summary>
        public string LatexUnitMegaNewtonOrKipsPerMeter2 => CurrentSystemUnit == UnitSystem.Metric ? @"MN/m^2" : @"kips/ft^2";

        public string LatexUnitCmOrInch3 => CurrentSystemUnit == UnitSystem.Metric ? @"cm^3/m" : @"in^3/ft";

        public string LatexUnitM2 => CurrentSystemUnit == UnitSystem.Metric ? @"m^2" : @"ft^2";

        public string LatexUnitCM4 => CurrentSystemUnit == UnitSystem.Metric ? @"cm^4" : @"in^4";

        public string LatexUnitM3PerM => CurrentSystemUnit == UnitSystem.Metric ? @"m^3/m" : @"ft^3/ft";

        public string LatexMegaNewTonSquareMeterOrKsi => CurrentSystemUnit == UnitSystem.Metric ? @"MN*m^2/m" : @"kips*ft^2/ft";

        public string LatexMegaNewTonMeter3OrKiloPoundPerInch3 => CurrentSystemUnit == UnitSystem.Metric ? @"MN/m^3" : @"kips/in^3";
        
        #endregion

        #endregion
        // =====================================================
        // Override Methods
        // ===================================================== 
        public override void ResetValues()
        {
        }

        /// <summary>
        /// Nothing to synchronise or reset, because the labels hold no state.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Ignores the manager and does not call the base method, so this override leaves the
        /// scenario manager unassigned.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
        }

        /// <summary>
        /// Raises a change for every label property; a new label needs its own line here, or
        /// bindings keep the old text after a unit or language change. CurrentSystemUnit raises
        /// nothing itself, so Update must be called after it changes.
        /// </summary>
        public override void Update()
        {
            #region Non Latex

            RaisePropertyChanged(() => MegaPascalOrKsi);
            RaisePropertyChanged(() => UnitKNOrKips);
            RaisePropertyChanged(() => UnitKNmOrKipsFt);
            RaisePropertyChanged(() => KNmOrKipsFt);
            RaisePropertyChanged(() => UnitMOrFt);
            RaisePropertyChanged(() => UnitMmOrInch);
            RaisePropertyChanged(() => UnitMmOrMils);
            RaisePropertyChanged(() => UnitCmOrInch2PerMeterOrFeet);
            RaisePropertyChanged(() => UnitCmOrInch2);
            RaisePropertyChanged(() => UnitCmOrInch3);
            RaisePropertyChanged(() => UnitKmOrMiles);
            RaisePropertyChanged(() => UnitCmOrInch4);
            RaisePropertyChanged(() => UnitKgOrLbPerMOrFt);
            RaisePropertyChanged(() => UnitTonOrShortTon);
            RaisePropertyChanged(() => UnitTonPerMeter);
            RaisePropertyChanged(() => KNOrKips);
            RaisePropertyChanged(() => KNOrKipsPerAnchor);
            RaisePropertyChanged(() => KNOrKipsPerBolt);
            RaisePropertyChanged(() => MegaNewtonPerM3);
            RaisePropertyChanged(() => MegaNewtonOrKips);
            RaisePropertyChanged(() => UnitKNOrLbfPerLength3);
            RaisePropertyChanged(() => UnitKNOrLbfPerLength2);

            #endregion

            #region latex

            RaisePropertyChanged(() => LatexUnitCmOrInch3);
            RaisePropertyChanged(() => LatexUnitM2);
            RaisePropertyChanged(() => LatexUnitCM4);
            RaisePropertyChanged(() => LatexUnitM3PerM);
            RaisePropertyChanged(() => LatexMegaNewTonSquareMeterOrKsi);
            RaisePropertyChanged(() => LatexMegaNewTonMeter3OrKiloPoundPerInch3);
            // Raised in this group although the label itself uses Unicode superscripts.
            RaisePropertyChanged(() => KiloNewtonM2PerMeterOrKipsFt2PerFeet);
            RaisePropertyChanged(() => LatexUnitMegaNewtonOrKipsPerMeter2);

            #endregion
        }
    }
}
