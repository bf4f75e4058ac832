/*
 * Presents one anchorage of a durability scenario for editing. It wraps an IAnchorage model and
 * exposes most inputs as strings, converted between metric and imperial units through
 * UndoRedoViewModel.CurrentSystemUnit and checked through CheckFieldInError and SetProperty. Each
 * accepted edit writes into the model and sends an OnAnchorDataChangedMessage to
 * IDurabilityViewModel recipients. Child view models (anchor and bolt fixation contexts, loads
 * data, head and anchor walings) are created here, and project context, undo root, messenger
 * disconnection, help popups and Update are passed on to them. Many getters read
 * _scenarioManager.CurrentScenario, and the walings only exist after SetProjectContext, so that
 * call must come before SyncWithModel and before Update can fully refresh the tab.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Command;
using Providers.Calculation;
using ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt;
using ViewModels.ViewModels.Durability.Anchor.Results;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;
using ViewModels.ViewModels.Durability.Shared;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using UnitsNet;
using Unity;
using Application_.Calculators;
using Kernel.Durability.Anchoring.Shared;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Durability;
using Common.Language;
using Common.Extensions;
using Common.Logging;
using ViewModels.Messages.Shared;
using System.Windows;
using System.IO;
using System.Diagnostics;
using Common.Configuration;
using ViewModels.Shared;
using MonitoredUndo;

namespace ViewModels.ViewModels.Durability.Anchor.Data
{
    /// <summary>
    /// The generic argument ties the base class's scenario manager to durability scenarios, which
    /// is where CalculationMethod, AnchorCalculationMethod and the wall geometry read below come
    /// from.
    /// </summary>
    public class AnchorageViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorageViewModel
    {
        /// <summary>
        /// Help dialog resolved once from the service locator. ShowBetaAnchorImageCommand opens it
        /// and CloseHelpPopups closes it, so the same instance is reused across openings.
        /// </summary>
        private IBetaAnchorImageViewModel _betaAnchorViewModel;
        /// <summary>
        /// Kept after construction because the waling view models are only built later, in
        /// SetProjectContext, and need the provider then.
        /// </summary>
        private IAnchorCalculationProvider _anchorPovider;
        /// <summary>
        /// Cached so bindings always receive the same command instance. It is created on first
        /// access by the property getter.
        /// </summary>
        private ICommand _showBetaAnchorImageCommand;

        /// <summary>
        /// Passes a null messenger and RegisterToken.None to the base class. Outside design mode
        /// AnchorLevel stays null and no child view models exist, so most members would throw if
        /// used on an instance built this way.
        /// </summary>
        public AnchorageViewModel() : base(null, Common.Enums.RegisterToken.None)
        {
            if (IsInDesignMode)
            {
                // Designer-only data: a fresh Anchorage with anchor wall verification off, so
                // ShowAnchorWall and CheckAnchorWall bind to false in the designer.
                AnchorLevel = new Business.Durability.Anchor.Anchorage();
                AnchorLevel.AnchorWallVerification = false;
            }
        }

        /// <summary>
        /// Constructor chosen by Unity. Every child view model shares the same messenger and
        /// AnchorLevel, so edits made in a child land in the same model this class reads.
        /// </summary>
        [InjectionConstructor]
        public AnchorageViewModel(IMessenger messenger, IAnchorage anchorLevel, IAnchorCalculationProvider anchorPovider, ITaIntervalValidityCalculator taIntervalValidityCalculator, IHaIntervalValidityCalculator haIntervalValidityCalculator, IBaIntervalValidityCalculator baIntervalValidityCalculator) : base(messenger, RegisterToken.All)
        {
            AnchorLevel = anchorLevel;
            _anchorPovider = anchorPovider;
            // The anchor and bolt contexts get the same provider and validity calculators but
            // different fixation sub-objects of the anchorage (AnchorContext and BoltContext).
            AnchorContext = new AnchorContextViewModel(messenger, AnchorLevel.AnchorContext, AnchorLevel, anchorPovider, taIntervalValidityCalculator, haIntervalValidityCalculator, baIntervalValidityCalculator);
            BoltContext = new BoltContextViewModel(messenger, AnchorLevel.BoltContext, AnchorLevel, anchorPovider, taIntervalValidityCalculator, haIntervalValidityCalculator, baIntervalValidityCalculator);
            // The loads view models bind to the Load objects of the head wall and anchor wall
            // parameters. SyncWithModel re-points them if those objects change.
            HeadWallLoadsData = new HeadWallLoadsDataViewModel(messenger, AnchorLevel.HeadWallParameters.Load);
            AnchorWallLoadsData = new AnchorWallLoadsDataViewModel(messenger, AnchorLevel.AnchorWallParameters.Load);

            // Resolved through the global service locator rather than injected, so it needs a
            // registration for IBetaAnchorImageViewModel to be present when this constructor runs.
            _betaAnchorViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<IBetaAnchorImageViewModel>();
        }

        #region Properties

        public IAnchorFixationContextViewModel AnchorContext { get; }

        public IAnchorFixationContextViewModel BoltContext { get; }

        /// <summary>
        /// Null until SetProjectContext creates it from the head wall parameters. Callers use ?.
        /// for this reason, except SyncWithModel.
        /// </summary>
        public IWalingContextViewModel HeadWaling
        {
            get;
            set;
        }

        /// <summary>
        /// Null until SetProjectContext creates it for the anchor wall, with the extra true flag
        /// that distinguishes it from HeadWaling.
        /// </summary>
        public IWalingContextViewModel AnchorWaling
        {
            get;
            set;
        }

        public IHeadWallLoadsDataViewModel HeadWallLoadsData { get; set; }
        public IAnchorWallLoadsDataViewModel AnchorWallLoadsData { get; set; }

        /// <summary>
        /// Selects which fixation context the view shows. For example, with HasBolt true and
        /// AnchorFixationType Bolt it yields BoltContext; if the head wall has no bolt it yields
        /// AnchorContext whatever the fixation type.
        /// </summary>
        public IAnchorFixationContextViewModel CurrentAnchorFixationContext => IsBoltSelected ? BoltContext as IAnchorFixationContextViewModel : AnchorContext as IAnchorFixationContextViewModel;
        public IAnchorageResultViewModel AnchorageResults { get; set; }

        public ICommand ShowBetaAnchorImageCommand
        {
            get
            {
                if (_showBetaAnchorImageCommand == null)
                {
                    _showBetaAnchorImageCommand = new RelayCommand<Window>(x => ShowbetaAnchorImage(x));
                }
                return _showBetaAnchorImageCommand;
            }
        }

        /// <summary>
        /// EC3 here is the wall calculation method. IsAnchorEurocode below additionally requires
        /// the EC35 anchor method.
        /// </summary>
        public bool IsMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;

        public bool IsAnchorEccentric => _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric;

        /// <summary>
        /// True only when both the anchor method is EC35 and the overall method is EC3. EC35 under
        /// ASD gives false.
        /// </summary>
        public bool IsAnchorEurocode => _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 && _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;

        public bool IsASD => _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD;

        public string AnchorCalculationModeName => _scenarioManager.CurrentScenario.AnchorCalculationMethod.GetDescription().Get();
        
        /// <summary>
        /// The configuration flag forces the anchor wall inputs on in anchor mode even when the
        /// scenario has no anchor wall.
        /// </summary>
        public bool IsAnchorWallPresent => _scenarioManager.CurrentScenario.IsAnchorWallPresent || ConfigurationHandler.DurabilityIsAnchorMode;

        /// <summary>
        /// The anchor-wall altitude is hidden while the bolt view is selected, even when an anchor
        /// wall exists.
        /// </summary>
        public bool ShowZAnchor => IsAnchorWallPresent && !IsBoltSelected;

        public bool HasBolt => _scenarioManager.CurrentScenario.HasBolt(AnchorLevel.HeadWallParameters);

        /// <summary>
        /// A swivel shown for the head wall is suppressed in bolt view, like ShowZAnchor.
        /// </summary>
        public bool HasSwivel => _scenarioManager.CurrentScenario.HasSwivel(AnchorLevel.HeadWallParameters) && !IsBoltSelected;

        public bool AnchorHasSwivel => AnchorLevel.AnchorWallParameters.EurocodeCase.IsSwivelPresent;

        public bool HasWaling => _scenarioManager.CurrentScenario.HasWaling(AnchorLevel.HeadWallParameters);

        /// <summary>
        /// Needs both conditions. A stored fixation type of Bolt is ignored when the head wall has
        /// no bolt, which keeps CurrentAnchorFixationContext on the anchor context.
        /// </summary>
        public bool IsBoltSelected => HasBolt && AnchorFixationType == EccentricDetailsDisplayType.Bolt;

        /// <summary>
        /// N is hidden in bolt view and when the model reports that, for the current anchor method,
        /// N equals 1.
        /// </summary>
        public bool ShowN => !IsBoltSelected && !AnchorLevel.IsNEqualTo1(_scenarioManager.CurrentScenario.AnchorCalculationMethod);

        /// <summary>
        /// The anchor wall section needs an anchor wall (or anchor mode), verification switched on,
        /// and the anchor view selected.
        /// </summary>
        public bool ShowAnchorWall => IsAnchorWallPresent && CheckAnchorWall && !IsBoltSelected;

        /// <summary>
        /// Printing is reported only when the model flag is set, results have been attached and
        /// they hold no errors. The setter writes the flag directly and raises no notification.
        /// </summary>
        public bool IsToPrint
        {
            get
            {
                return AnchorLevel.IsToPrint && AnchorageResults != null && !AnchorageResults.HasErrors;
            }
            set
            {
                AnchorLevel.IsToPrint = value;
            }
        }
        /// <summary>
        /// Builds a file name from the current case and loads it from an AnchorCase folder beside
        /// the application. For example, EC35 with a U section and Case74 gives
        /// Eurocode_U_Case74.png. A file that does not exist yields null rather than an exception.
        /// </summary>
        public BitmapImage ImageCase
        {
            get
            {
                var case_name = string.Empty;

                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                {
                    string sheetPileType = string.Empty;
                    // Any null along the scenario, wall, picker or section chain falls back to the
                    // Z picture set.
                    if (_scenarioManager?.CurrentScenario?.HeadWall?.MainPicker?.SheetSection != null)
                    {
                        // Every section type other than ZPile maps to "U", so only Z piles use the
                        // Z picture set.
                        sheetPileType = _scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection.Type != SheetPileType.ZPile ? "U" : "Z";
                    }
                    else
                    {
                        sheetPileType = "Z";
                    }

                    case_name = "Eurocode_" + sheetPileType + "_" + AnchorLevel.HeadWallParameters.EurocodeCase.Case.ToString();
                }
                else
                {
                    // The bolt suffix is added only when bolts are counted. For example, case X
                    // with 2 anchors and 0 bolts gives Eccentric_X_2_Anchor, and with 1 bolt it
                    // gives Eccentric_X_2_Anchor_1_Bolt.
                    var anchoreNr = AnchorLevel.HeadWallParameters.EccentricCase.NumberOfBolt == 0 ? "" : $"_{AnchorLevel.HeadWallParameters.EccentricCase.NumberOfBolt}_Bolt";
                    case_name = string.Format("Eccentric_{0}_{1}_Anchor{2}", AnchorLevel.HeadWallParameters.EccentricCase.Case.ToString(), AnchorLevel.HeadWallParameters.EccentricCase.NumberOfAnchor, anchoreNr);
                }

                var absolutePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnchorCase/" + case_name + ".png");
                if (File.Exists(absolutePath))
                {
                    return new BitmapImage(new Uri(absolutePath));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The label shown next to ImageCase. It uses the same method switch, and the enum name is
        /// passed through Get() for its localized text.
        /// </summary>
        public string DisplayedImageCase
        {
            get
            {
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod != AnchorCalculationMethod.EC35)
                {
                    return AnchorLevel.HeadWallParameters.EccentricCase.Case.ToString().Get();
                }

                return AnchorLevel.HeadWallParameters.EurocodeCase.Case.ToString().Get();
            }
        }

        /// <summary>
        /// Always uses the Eurocode naming scheme and the anchor wall's own section, whatever the
        /// anchor calculation method, so in eccentric mode the head and anchor wall pictures follow
        /// different rules.
        /// </summary>
        public BitmapImage AnchorWallImageCase
        {
            get
            {
                var case_name = string.Empty;

                string sheetPileType = string.Empty;
                if (_scenarioManager?.CurrentScenario?.AnchorWall?.MainPicker?.SheetSection != null)
                {
                    sheetPileType = _scenarioManager.CurrentScenario.AnchorWall.MainPicker.SheetSection.Type != SheetPileType.ZPile ? "U" : "Z";
                }
                else
                {
                    sheetPileType = "Z";
                }

                case_name = "Eurocode_" + sheetPileType + "_" + AnchorLevel.AnchorWallParameters.EurocodeCase.Case.ToString();

                var absolutePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnchorCase/" + case_name + ".png");
                if (File.Exists(absolutePath))
                {
                    return new BitmapImage(new Uri(absolutePath));
                }
                else
                {
                    return null;
                }
            }
        }

        public string AnchorWallDisplayedImageCase => AnchorLevel.AnchorWallParameters.EurocodeCase.Case.ToString().Get();

        /// <summary>
        /// The model every property reads and writes. It is fixed at construction, but its
        /// sub-objects can be re-bound into the children with SyncWithModel.
        /// </summary>
        public IAnchorage AnchorLevel { get; }

        /// <summary>
        /// Returns early on an unchanged value, so no notification is raised for it. Unlike the
        /// input fields, it sends no OnAnchorDataChangedMessage.
        /// </summary>
        public int Number
        {
            get { return AnchorLevel.Number; }
            set
            {
                if (value == AnchorLevel.Number)
                {
                    return;
                }

                AnchorLevel.Number = value;
                RaisePropertyChanged(() => Number);
            }
        }
        #endregion

        #region Anchor Wall
        /// <summary>
        /// The "1, " prefix appears only when the scenario has an anchor wall, matching the "2, "
        /// numbering of ZAnchorAnchorWallTitle.
        /// </summary>
        public string ZAnchorHeadWallTitle => $"{(_scenarioManager.CurrentScenario.IsAnchorWallPresent ? "1, " : "")}{"AnchorHeadWall".Get()}";

        /// <summary>
        /// Public despite the underscore name. The model stores the altitude as a plain double in
        /// metres, and this wraps it as a UnitsNet Length for the conversion helpers.
        /// </summary>
        public Length _zAnchorMainWall
        {
            get { return Length.FromMeters(AnchorLevel.ZHeadWall); }
            set { AnchorLevel.ZHeadWall = value.Meters; }
        }

        public string ZAnchorMainWall
        {
            get
            {
                // Flags the field when the altitude is NaN or above the head wall's top-of-pile
                // level. For example, with the top at 3.0 m, an altitude of 3.5 m is flagged and
                // the message shows 3.0.
                this.CheckFieldInError(nameof(ZAnchorMainWall), _zAnchorMainWall, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x > Length.FromMeters(_scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile), DataValueType.Z, string.Format("ZAnchorHeadWallError".GetError(), _scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile));

                return _zAnchorMainWall.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }
            set
            {
                // A rejected entry keeps the altitude as it was (UnitsNet holds no NaN). The same
                // upper bound as the getter applies here, so both paths agree
                // on what is invalid.
                _zAnchorMainWall = SetProperty(value,
                                            _zAnchorMainWall,
                                            ZAnchorMainWall,
                                            nameof(ZAnchorMainWall),
                                            DataValueType.Z,
                                            _zAnchorMainWall,
                                            x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                            x => x.IsNaN() || x > Length.FromMeters(_scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile),
                                            string.Format("ZAnchorHeadWallError".GetError(), _scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile));

                // Refreshes the field so the converted, reformatted value replaces the raw text
                // typed by the user.
                RaisePropertyChanged(() => ZAnchorMainWall);
                // Each accepted edit broadcasts this message, which the durability view models use
                // to react to anchor input changes.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        public string ZAnchorAnchorWallTitle => $"2, {"AnchorAnchorWall".Get()}";

        /// <summary>
        /// Same metre-to-Length wrapper as _zAnchorMainWall, for the anchor wall altitude.
        /// </summary>
        public Length _zAnchorWall
        {
            get { return Length.FromMeters(AnchorLevel.ZAnchorWall); }
            set { AnchorLevel.ZAnchorWall = value.Meters; }
        }

        public string ZAnchorWall
        {
            get
            {
                // Identical rule to the head wall altitude, but bounded by the anchor wall's
                // top-of-pile level and using its own error text.
                this.CheckFieldInError(nameof(ZAnchorWall), _zAnchorWall, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x > Length.FromMeters(_scenarioManager.CurrentScenario.AnchorWall.Geometry.ZTopSheetPile), DataValueType.Z, string.Format("ZAnchorAnchorWallError".GetError(), _scenarioManager.CurrentScenario.AnchorWall.Geometry.ZTopSheetPile));

                return _zAnchorWall.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }
            set
            {
                // As with the head wall altitude, a rejected entry passes the current value back,
                // so the stored altitude does not change.
                _zAnchorWall = SetProperty(value,
                                            _zAnchorWall,
                                            ZAnchorWall,
                                            nameof(ZAnchorWall),
                                            DataValueType.Z,
                                            _zAnchorWall,
                                            x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                            x => x.IsNaN() || x > Length.FromMeters(_scenarioManager.CurrentScenario.AnchorWall.Geometry.ZTopSheetPile),
                                            string.Format("ZAnchorAnchorWallError".GetError(), _scenarioManager.CurrentScenario.AnchorWall.Geometry.ZTopSheetPile));

                RaisePropertyChanged(() => ZAnchorWall);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        #endregion

        /// <summary>
        /// Read-only and computed. The case handed to AnchorUtilities.GetSpacing follows the anchor
        /// method: the Eurocode case for EC35, otherwise the eccentric case. The result is in
        /// metres.
        /// </summary>
        private Length _spacing
        {
            get
            {
                IAnchorCase currentCase = null;
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                {
                    currentCase = AnchorLevel.HeadWallParameters.EurocodeCase;
                }
                else
                {
                    currentCase = AnchorLevel.HeadWallParameters.EccentricCase;
                }

                return Length.FromMeters(AnchorUtilities.GetSpacing(_scenarioManager.CurrentScenario, AnchorLevel, _scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection, currentCase));
            }
        }

        /// <summary>
        /// Display only, formatted with two decimals in metres or feet. It has no setter, so Update
        /// must raise it after related inputs change.
        /// </summary>
        public string Spacing => _spacing.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2");

        #region Anchors
        public string N
        {
            get
            {
                // Reads N from whichever case the current anchor method uses. Both cases keep
                // their own N, so switching method shows a different stored value.
                var correctValue = _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 ? AnchorLevel.HeadWallParameters.EurocodeCase.N : AnchorLevel.HeadWallParameters.EccentricCase.N;

                // int.MaxValue is the marker for a rejected entry, and it is flagged here as an
                // error.
                this.CheckFieldInError(nameof(N), correctValue, x => x.ToInt(), x => x == int.MaxValue, DataValueType.NAnchor, "AnchorNError".GetError());

                return correctValue.FromInt();
            }
            set
            {
                // An entry of "1" is turned into "2" for cases that need at least two anchors (74,
                // 75b, their swivel variants and the two double cases). The check reads the
                // Eurocode case even when the eccentric method is active.
                if (value == "1")
                {
                    if (AnchorLevel?.HeadWallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case74
                        || AnchorLevel?.HeadWallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case75b
                        || AnchorLevel?.HeadWallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case75b_Swivel
                        || AnchorLevel?.HeadWallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case74_Swivel
                        || AnchorLevel?.HeadWallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E
                        || AnchorLevel?.HeadWallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E)
                    {
                        value = "2";
                    }
                }

                // Writes into the case matching the current method. A rejected entry stores
                // int.MaxValue, which the getter then reports.
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                {
                    AnchorLevel.HeadWallParameters.EurocodeCase.N = SetProperty(value,
                                            AnchorLevel.HeadWallParameters.EurocodeCase.N,
                                            N,
                                            nameof(N),
                                            DataValueType.NAnchor,
                                            int.MaxValue,
                                            x => x.ToInt(),
                                            x => x == int.MaxValue,
                                            "AnchorNError".GetError());
                }
                else
                {
                    AnchorLevel.HeadWallParameters.EccentricCase.N = SetProperty(value,
                                            AnchorLevel.HeadWallParameters.EccentricCase.N,
                                            N,
                                            nameof(N),
                                            DataValueType.NAnchor,
                                            int.MaxValue,
                                            x => x.ToInt(),
                                            x => x == int.MaxValue,
                                            "AnchorNError".GetError());
                }
                RaisePropertyChanged(() => N);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// The model value times 1000 gives kilonewtons. For example, a stored 0.25 reads as 250
        /// kN, and entering 250 kN stores 0.25 again.
        /// </summary>
        private Force _ruls
        {
            get { return Force.FromKilonewtons(AnchorLevel.ReactionUlsAxialPerUnitLength * 1000); }//We want to be able to edit it in KN or Kips so we need to convert
            set { AnchorLevel.ReactionUlsAxialPerUnitLength = value.Kilonewtons / 1000; }
        }

        public string Ruls
        {
            get
            {
                // Only NaN is treated as invalid, so zero and negative reactions are accepted.
                this.CheckFieldInError(nameof(Ruls), _ruls, x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.Ruls, "FedError".GetError());

                // The two format strings are passed to the conversion helper, which applies them
                // according to the unit system.
                return _ruls.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N0", "N1");
            }
            set
            {
                // A rejected entry passes the current Force back as the fallback, so the stored
                // reaction is left as it was.
                _ruls = SetProperty(value,
                                            _ruls,
                                            Ruls,
                                            nameof(Ruls),
                                            DataValueType.Ruls,
                                            _ruls,
                                            x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                            x => x.IsNaN(),
                                            "FedError".GetError());

                RaisePropertyChanged(() => Ruls);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Same ×1000 scaling as _ruls, for the serviceability reaction.
        /// </summary>
        private Force _rsls
        {
            get { return Force.FromKilonewtons(AnchorLevel.ReactionSlsAxialPerUnitLength * 1000); }
            set { AnchorLevel.ReactionSlsAxialPerUnitLength = value.Kilonewtons / 1000; }
        }

        /// <summary>
        /// Mirrors Ruls, with the serviceability error text and DataValueType.Rsls.
        /// </summary>
        public string Rsls
        {
            get
            {
                this.CheckFieldInError(nameof(Rsls), _rsls, x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.Rsls, "FtserError".GetError());

                return _rsls.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N0", "N1");
            }
            set
            {
                _rsls = SetProperty(value,
                                            _rsls,
                                            Rsls,
                                            nameof(Rsls),
                                            DataValueType.Rsls,
                                            _rsls,
                                            x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                            x => x.IsNaN(),
                                             "FtserError".GetError());
                RaisePropertyChanged(() => Rsls);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// A rejected entry stores NaN in the model, and the getter then flags the field. This is
        /// unlike the Length and Force fields, which keep their old value.
        /// </summary>
        public string Beta
        {
            get
            {
                this.CheckFieldInError(nameof(Beta), AnchorLevel.Beta, x => x.ToDouble(), x => double.IsNaN(x), DataValueType.BetaAnchor, "BetaError".GetError());

                return AnchorLevel.Beta.FromDouble("N2");
            }
            set
            {
                AnchorLevel.Beta = SetProperty(value,
                                            AnchorLevel.Beta,
                                            Beta,
                                            nameof(Beta),
                                            DataValueType.BetaAnchor,
                                            double.NaN,
                                            x => x.ToDouble(),
                                            x => double.IsNaN(x),
                                            "BetaError".GetError());

                RaisePropertyChanged(() => Beta);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// True for any non-zero beta. NaN also compares as non-zero, so the message shows after a
        /// rejected entry too.
        /// </summary>
        public bool ShowBetaMessage => AnchorLevel.Beta != 0;

        /// <summary>
        /// The early return avoids sending a change message for an unchanged value. The setter
        /// raises no property notification itself.
        /// </summary>
        public bool PlateVerification
        {
            get
            {
                return AnchorLevel.PlateVerification;
            }
            set
            {
                if (AnchorLevel.PlateVerification == value)
                {
                    return;
                }

                AnchorLevel.PlateVerification = value;

                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads: EC3 method, or a waling in the head
        /// wall Eurocode case, or (an anchor wall present and its verification on).
        /// </summary>
        public bool EnablePlateVerification => _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3 || AnchorLevel.HeadWallParameters.EurocodeCase.IsWalingPresent || _scenarioManager.CurrentScenario.IsAnchorWallPresent && AnchorLevel.AnchorWallVerification;

        /// <summary>
        /// Same guard-then-broadcast pattern as PlateVerification.
        /// </summary>
        public bool SismicalCheck
        {
            get
            {
                return AnchorLevel.SismicalCheck;
            }
            set
            {
                if (AnchorLevel.SismicalCheck == value)
                {
                    return;
                }

                AnchorLevel.SismicalCheck = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// The undo entry is recorded before the model is written, so the old value is still
        /// available to it. The change alters IsBoltSelected and every visibility property built on
        /// it.
        /// </summary>
        public EccentricDetailsDisplayType AnchorFixationType
        {
            get
            {
                return AnchorLevel.AnchorFixationType;
            }
            set
            {
                if (AnchorLevel.AnchorFixationType == value)
                {
                    return;
                }
                DefaultChangeFactory.Current.OnChanging(this, nameof(AnchorFixationType), AnchorLevel.AnchorFixationType, value, "AnchorFixationType Changed");

                AnchorLevel.AnchorFixationType = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Unlike the other numeric fields, the getter runs no error check. A rejected entry stores
        /// NaN, which the converter then formats.
        /// </summary>
        public string Ks
        {
            get
            {
                return AnchorLevel.HeadWallParameters.Ks.FromMegaNewtonM3OrKipsFt3(UndoRedoViewModel.CurrentSystemUnit, "N2");
            }
            set
            {
                AnchorLevel.HeadWallParameters.Ks = SetProperty(value,
                                            AnchorLevel.HeadWallParameters.Ks,
                                            Ks,
                                            nameof(Ks),
                                            DataValueType.Ks,
                                            double.NaN,
                                            x => x.ToMegaNewtonM3OrKipsFt3(UndoRedoViewModel.CurrentSystemUnit),
                                            x => double.IsNaN(x),
                                        "KsError".GetError());

                RaisePropertyChanged(() => Ks);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Same as Ks for the anchor wall, but through the SetProperty overload that takes no error
        /// text.
        /// </summary>
        public string AnchorKs
        {
            get
            {
                return AnchorLevel.AnchorWallParameters.Ks.FromMegaNewtonM3OrKipsFt3(UndoRedoViewModel.CurrentSystemUnit, "N2");
            }
            set
            {
                AnchorLevel.AnchorWallParameters.Ks = SetProperty(value,
                                            AnchorLevel.AnchorWallParameters.Ks,
                                            AnchorKs,
                                            nameof(AnchorKs),
                                            DataValueType.Ks,
                                            double.NaN,
                                            x => x.ToMegaNewtonM3OrKipsFt3(UndoRedoViewModel.CurrentSystemUnit),
                                            x => double.IsNaN(x));

                RaisePropertyChanged(() => AnchorKs);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Records the undo entry first, then writes the model. The order matters in anchor mode,
        /// where the Any() call must see the new value.
        /// </summary>
        public bool CheckAnchorWall
        {
            get
            {
                return AnchorLevel.AnchorWallVerification;
            }
            set
            {
                if (AnchorLevel.AnchorWallVerification == value)
                {
                    return;
                }

                DefaultChangeFactory.Current.OnChanging(this, nameof(CheckAnchorWall), AnchorLevel.AnchorWallVerification, value, "CheckAnchorWall Changed");

                AnchorLevel.AnchorWallVerification = value;

                if (ConfigurationHandler.DurabilityIsAnchorMode)
                {
                    // In anchor mode the scenario's anchor wall flag follows the anchors. For
                    // example, switching off verification on the last anchor that had it clears
                    // IsAnchorWallPresent.
                    _scenarioManager.CurrentScenario.IsAnchorWallPresent = _scenarioManager.CurrentScenario.Anchors.Any(x => x.AnchorWallVerification);
                }

                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        #endregion

        #region Wall
        /// <summary>
        /// The model holds corrosion in millimetres. This wraps it as a Length so it can be shown
        /// in millimetres or inches according to the unit system.
        /// </summary>
        protected Length _headWallSheetPileCorrosion
        {
            get { return Length.FromMillimeters(AnchorLevel.HeadWallParameters.SheetPileCorrosion); }
            set { AnchorLevel.HeadWallParameters.SheetPileCorrosion = value.Millimeters; }
        }

        public string HeadWallSheetPileCorrosion
        {
            get
            {
                this.CheckFieldInError(nameof(HeadWallSheetPileCorrosion), _headWallSheetPileCorrosion, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionTotalLoss, "CorrosionTotalError".GetError());

                return _headWallSheetPileCorrosion.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // A rejected entry passes the current Length back, leaving the corrosion as it
                // was.
                _headWallSheetPileCorrosion = SetProperty(value, _headWallSheetPileCorrosion, HeadWallSheetPileCorrosion, nameof(HeadWallSheetPileCorrosion), DataValueType.CorrosionTotalLoss, _headWallSheetPileCorrosion, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), "CorrosionTotalError".GetError());

                RaisePropertyChanged(() => HeadWallSheetPileCorrosion);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Same millimetre wrapper for the anchor wall's sheet pile corrosion.
        /// </summary>
        protected Length _anchorWallSheetPileCorrosion
        {
            get { return Length.FromMillimeters(AnchorLevel.AnchorWallParameters.SheetPileCorrosion); }
            set { AnchorLevel.AnchorWallParameters.SheetPileCorrosion = value.Millimeters; }
        }

        public string AnchorWallSheetPileCorrosion
        {
            get
            {
                this.CheckFieldInError(nameof(AnchorWallSheetPileCorrosion), _anchorWallSheetPileCorrosion, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionTotalLoss, "CorrosionTotalError".GetError());

                return _anchorWallSheetPileCorrosion.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _anchorWallSheetPileCorrosion = SetProperty(value, _anchorWallSheetPileCorrosion, AnchorWallSheetPileCorrosion, nameof(AnchorWallSheetPileCorrosion), DataValueType.CorrosionTotalLoss, _anchorWallSheetPileCorrosion, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), "CorrosionTotalError".GetError());


                RaisePropertyChanged(() => AnchorWallSheetPileCorrosion);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        #endregion

        #region Overriders

        /// <summary>
        /// Setting the undo root also pushes it into the fixation contexts and the two loads view
        /// models, so their edits are recorded against the same root.
        /// </summary>
        public override object UndoRootValue
        {
            get
            {
                return base.UndoRootValue;
            }
            set
            {
                base.UndoRootValue = value;
                AnchorContext.UndoRootValue = value;
                BoltContext.UndoRootValue = value;
                HeadWallLoadsData.UndoRootValue = value;
                AnchorWallLoadsData.UndoRootValue = value;
            }
        }

        /// <summary>
        /// Closes this view's beta help dialog as well as the help popups owned by both fixation
        /// contexts.
        /// </summary>
        public override void CloseHelpPopups()
        {
            base.CloseHelpPopups();
            _betaAnchorViewModel.Close();
            AnchorContext.CloseHelpPopups();
            BoltContext.CloseHelpPopups();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Asks the messenger to open the beta help dialog, with the given window as parent. The
        /// same view model instance is shown each time.
        /// </summary>
        void ShowbetaAnchorImage(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(_betaAnchorViewModel, parent));
        }

        #region Overriders
        public override void ResetValues()
        {

        }

        /// <summary>
        /// The ?. calls cover children that may not exist yet, notably the walings before
        /// SetProjectContext.
        /// </summary>
        public override void DisconnectFromMessenger()
        {
            base.DisconnectFromMessenger();

            AnchorContext?.DisconnectFromMessenger();
            BoltContext?.DisconnectFromMessenger();
            HeadWallLoadsData?.DisconnectFromMessenger();
            AnchorWallLoadsData?.DisconnectFromMessenger();

            HeadWaling?.DisconnectFromMessenger();
            AnchorWaling?.DisconnectFromMessenger();
        }

        /// <summary>
        /// Points the children at the sub-objects AnchorLevel currently holds, so they follow if
        /// those objects were replaced. HeadWaling and AnchorWaling are used without null checks,
        /// so SetProjectContext must have run first.
        /// </summary>
        public override void SyncWithModel()
        {
            AnchorContext.AnchorFixationContext = AnchorLevel.AnchorContext;
            BoltContext.AnchorFixationContext = AnchorLevel.BoltContext;

            HeadWallLoadsData.Model = AnchorLevel.HeadWallParameters.Load;
            AnchorWallLoadsData.Model = AnchorLevel.AnchorWallParameters.Load;

            HeadWaling.AnchorParameters = AnchorLevel.HeadWallParameters;
            HeadWaling.Anchorage = AnchorLevel;

            AnchorWaling.AnchorParameters = AnchorLevel.AnchorWallParameters;
            AnchorWaling.Anchorage = AnchorLevel;
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // The base call runs first because the waling constructors below read
            // _scenarioManager.CurrentScenario for the head and anchor walls.
            base.SetProjectContext(project);

            // Each call builds new waling view models from the current scenario's walls and
            // replaces any earlier instances.
            HeadWaling = new WalingContextViewModel(Messenger, _anchorPovider, AnchorLevel.HeadWallParameters, AnchorLevel, _scenarioManager.CurrentScenario.HeadWall);
            AnchorWaling = new WalingContextViewModel(Messenger, _anchorPovider, AnchorLevel.AnchorWallParameters, AnchorLevel, _scenarioManager.CurrentScenario.AnchorWall, true);

            this.AnchorContext.SetProjectContext(project);
            this.BoltContext.SetProjectContext(project);
            this.HeadWaling.SetProjectContext(project);
            this.AnchorWaling.SetProjectContext(project);
            // The results view model is optional and may not be attached yet, hence the
            // null-conditional call.
            this.AnchorageResults?.SetProjectContext(project);

            this.HeadWallLoadsData.SetProjectContext(project);
            this.AnchorWallLoadsData.SetProjectContext(project);
        }

        /// <summary>
        /// Refreshes every bound property, then cascades Update to each child. The stopwatch is
        /// never reset, so each trace logs the cumulative milliseconds since the start.
        /// </summary>
        public override void Update()
        {
            var watch = Stopwatch.StartNew();
            Logging.Trace("Updating individual anchor tab");

            // The flags are raised before the fields so the view's visibility settles before
            // values are re-read.
            RaisePropertyChanged(() => IsAnchorWallPresent);
            RaisePropertyChanged(() => IsBoltSelected);

            RaisePropertyChanged(() => ShowN);
            RaisePropertyChanged(() => ShowZAnchor);
            RaisePropertyChanged(() => IsMethodEurocode);

            RaisePropertyChanged(() => HeadWallSheetPileCorrosion);
            RaisePropertyChanged(() => AnchorWallSheetPileCorrosion);

            RaisePropertyChanged(() => Ks);
            RaisePropertyChanged(() => AnchorKs);

            RaisePropertyChanged(() => Beta);
            RaisePropertyChanged(() => ShowBetaMessage);

            RaisePropertyChanged(() => Rsls);
            RaisePropertyChanged(() => Ruls);

            // Raising the altitudes re-runs their getters, which re-checks them against the
            // current top-of-pile levels.
            RaisePropertyChanged(() => ZAnchorMainWall);
            RaisePropertyChanged(() => ZAnchorHeadWallTitle);

            RaisePropertyChanged(() => ZAnchorWall);
            RaisePropertyChanged(() => ZAnchorAnchorWallTitle);

            RaisePropertyChanged(() => N);

            RaisePropertyChanged(() => Spacing);
            RaisePropertyChanged(() => ImageCase);
            RaisePropertyChanged(() => DisplayedImageCase);

            RaisePropertyChanged(() => AnchorWallImageCase);
            RaisePropertyChanged(() => AnchorWallDisplayedImageCase);

            RaisePropertyChanged(() => CheckAnchorWall);
            RaisePropertyChanged(() => ShowAnchorWall);

            RaisePropertyChanged(() => AnchorHasSwivel);
            RaisePropertyChanged(() => HasSwivel);
            RaisePropertyChanged(() => PlateVerification);
            RaisePropertyChanged(() => EnablePlateVerification);

            RaisePropertyChanged(() => SismicalCheck);

            RaisePropertyChanged(() => HasBolt);
            RaisePropertyChanged(() => HasWaling);
            RaisePropertyChanged(() => AnchorFixationType);

            Logging.Trace($"Finished caracteristics in {watch.ElapsedMilliseconds}");
            RaisePropertyChanged(() => Number);
            RaisePropertyChanged(() => HeadWallLoadsData);
            // Each child's property is raised before its own Update, so the view is bound to the
            // current instance when it refreshes.
            HeadWallLoadsData.Update();

            RaisePropertyChanged(() => AnchorWallLoadsData);
            AnchorWallLoadsData.Update();
            Logging.Trace($"Finished loads data in {watch.ElapsedMilliseconds}");

            RaisePropertyChanged(() => AnchorageResults);
            AnchorageResults?.Update();
            Logging.Trace($"Finished results in {watch.ElapsedMilliseconds}");

            RaisePropertyChanged(() => AnchorContext);
            AnchorContext?.Update();
            Logging.Trace($"Finished anchor context in {watch.ElapsedMilliseconds}");

            RaisePropertyChanged(() => BoltContext);
            BoltContext?.Update();
            Logging.Trace($"Finished bolt context in {watch.ElapsedMilliseconds}");
            // Raised after both contexts have updated, because IsBoltSelected may have changed
            // which of them is current.
            RaisePropertyChanged(() => CurrentAnchorFixationContext);

            RaisePropertyChanged(() => HeadWaling);
            // The walings are null before SetProjectContext, so these calls are skipped until it
            // has run.
            HeadWaling?.Update();

            RaisePropertyChanged(() => AnchorWaling);
            AnchorWaling?.Update();
            Logging.Trace($"Finished walings  in {watch.ElapsedMilliseconds}");
        }
        #endregion

        #endregion
    }
}
