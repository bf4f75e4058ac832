/*
 * Backs the print wizard window for a durability project: it holds the print choices for EPDs, the
 * EPD table, the EPD comparison table, anchors and eccentric anchor load results, and owns one
 * PrintWallHandlerViewModel for the head wall and one for the anchor wall. SetProjectContext must
 * come first, passing the scenario manager to this object and to both handlers. Load follows: it
 * keeps the window, has each handler build and calculate its own copied durability view model for
 * its wall type, then clears options that cannot apply. Most flags are computed from the current
 * scenario or the configuration, so Update re-raises their change notifications.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.EPD;
using Unity;
using System.Windows;
using Common.Language;
using Common.Enums;
using Business.Durability.Anchor;
using Common.Configuration;

namespace ViewModels.ViewModels.Durability.Shared.Print
{

    public class DurabilityPrintViewModel : HandleDataViewModel<Business.Durability.Interface.IDurabilityScenario>, IDurabilityPrintViewModel
    {
        private Window _window;
        /// <summary>
        /// Backing field for PrintEPDs; like the other print flags it starts true, so everything is
        /// selected until Load or the user clears it.
        /// </summary>
        public bool _printEPDs = true;
        private bool _printEPDTable = true;
        private bool _printEPDComparisonTable = true;
        public bool _printAnchors = true;

        #region Constructor

        public DurabilityPrintViewModel() : base()
        {
            // The scenario built below is used only when IsInDesignMode is true; at run time this
            // constructor leaves both handlers unset.
            if (IsInDesignMode)
            {
                // Only the head wall handler is created here, and it gets no messenger.
                HeadWallPrintHandler = new PrintWallHandlerViewModel();

                HeadWallPrintHandler.DurabilityViewModelToPrint = new DurabilityViewModel()
                {
                    // Mock a scenario manager to get all the scenarios from the wall handler and down in the view from there
                    _scenarioManager = new Business.Durability.DurabilityProject()
                    {
                        Scenarios = new System.Collections.Generic.List<Business.Durability.Interface.IDurabilityScenario>()
                        {

                            new Business.Durability.DurabilityScenario()
                            {
                                Description = "Scenario 1",
                                CalculationMethod = CalculationMethod.EC3,
                                GammaStandard = new Business.Durability.GammaStandard()
                                {
                                    GammaFactor = new  Business.Durability.GammaFactors()
                                    {
                                        Gamma0 = 102,
                                        Gamma1 = 103,
                                    }
                                },

                                HeadWall = new Business.Shared.Wall()
                                {
                                    ShowAllSteelGrades = false,
                                    BetaFactors = new  Business.Shared.BetaFactors()
                                    {
                                        BetaB = 101,
                                        BetaD = 101
                                    },

                                    MainPicker = new Business.Shared.SheetPilePicker()
                                    {
                                        SheetSection = new Business.Shared.SheetSection()
                                        {
                                            Alpha = 11,
                                            Area = 12,
                                            AreaIni = 12.1,
                                            BuckL = 14,
                                            Corrosion = 0,
                                            Grade = new Business.Shared.SteelGrade()
                                            {
                                                Fy = 1.5,
                                                Name = "AP 240"
                                            },
                                            H = 18,
                                            HIni = 18.1,
                                            HwDiff = 19,
                                            I = 110,
                                            IIni = 110.1,
                                            Name = "U 19",
                                            R0 = 111,
                                            Tf = 112,
                                            TfIni = 112.1,
                                            Tw = 113,
                                            TwIni = 113.1,
                                            Type = SheetPileType.UPile,
                                            Wel = 114,
                                            WelIni = 114.1,
                                            Wpl = 115,
                                            WplIni = 115.1,
                                            WSsp = 116,
                                            WSspIni = 116.1
                                        }
                                    },

                                    CorrosionRates = new Business.Durability.CorrosionRates()
                                    {
                                        CorrosionType = Common.Enums.CorrosionEntryType.Manual,
                                        ManualCorrosionEntryType = Common.Enums.ManualCorrosionEntryType.TotalLoss,
                                        Corrosions = new System.Collections.Generic.List<Business.Durability.Interface.ICorrosionValue>()
                                        {
                                           new Business.Durability.CorrosionValue()
                                            {
                                                ComputedCorrosionBack = 4,
                                                ComputedCorrosionFront = 0.2
                                            }
                                        }
                                    },

                                    Geometry = new Business.Shared.Geometry()
                                    {
                                        L = 11,
                                        ZTopSheetPile = 140,
                                        ZWBack = 13,
                                        ZWFront = 14
                                    },

                                    Loads= new System.Collections.Generic.List<Business.Durability.Interface.ILoads>()
                                    {
                                        new Business.Shared.Loads()
                                        {
                                            E=11,
                                            MEd=12,
                                            NEd=13,
                                            VEd=14,
                                            Z=125
                                        },
                                        new Business.Shared.Loads()
                                        {
                                            E=1,
                                            MEd=2,
                                            NEd=3,
                                            VEd=4,
                                            Z=10
                                         }
                                    },


                                    SteelQuantities = new Business.Durability.SteelQuantities()
                                    {
                                        LSsp = 11,
                                        LWall = 12
                                    }
                                },

                                ServiceLife = 10
                            }
                        },
 
                    },
                };
                // Reads the values of the scenario built above into the view model tree, so the
                // bound properties have data to show.
                HeadWallPrintHandler.DurabilityViewModelToPrint.SyncWithModel();
                
            }
        }

        /// <summary>
        /// Unity uses this constructor when resolving the view model; both handlers share the
        /// messenger and receive the project later through SetProjectContext.
        /// </summary>
        [InjectionConstructor]
        public DurabilityPrintViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
            // Two separate handlers are needed because each keeps its own copy of the scenario
            // manager with a different wall display type.
            HeadWallPrintHandler = new PrintWallHandlerViewModel(messenger);
            AnchorWallPrintHandler = new PrintWallHandlerViewModel(messenger);
        }

 


        #endregion

        #region Properties

        /// <summary>
        /// windows title  
        /// </summary>
        public string Title { get { return LanguageProvider.Get("PrintWizard"); } }

        /// <summary>
        /// Window width 
        /// </summary>
        public double Width { get { return 960; } }

        /// <summary>
        /// Determines the window smallest width
        /// </summary>
        public double MinWidth { get { return 865; } }

        /// <summary>
        /// Window height
        /// </summary>
        public double Height { get { return 650; } }

        /// <summary>
        /// Determines the window smallest height
        /// </summary>
        public double MinHeight { get { return 546; } }

        /// <summary>
        /// Indicates whether the window is opened or not
        /// </summary>
        public bool IsOpened { get; set; }

        /// <summary>
        /// Indicates whether the window can be closed or not
        /// </summary>
        public bool CanBeClosed => true;

        public IPrintWallHandlerViewModel HeadWallPrintHandler
        {
            get;
            set;
        }

        public IPrintWallHandlerViewModel AnchorWallPrintHandler
        {
            get;
            set;
        }


        /// <summary>
        /// True when the current scenario has an anchor wall, or when the configuration forces
        /// anchor mode even if the scenario has none.
        /// </summary>
        public bool IsAnchorWallPresent => (_scenarioManager.CurrentScenario.IsAnchorWallPresent || ConfigurationHandler.DurabilityIsAnchorMode);

        /// <summary>
        /// Like the other computed flags below, this reads _scenarioManager.CurrentScenario, so
        /// SetProjectContext must have been called before the view binds to it.
        /// </summary>
        public bool IsModeEccentric => (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric);

        public bool IsAnyAnchor => (_scenarioManager.CurrentScenario.Anchors.Count > 0);

        public bool IsNotAnchorMode => (!ConfigurationHandler.DurabilityIsAnchorMode);

        /// <summary>
        /// Anchor mode hides EPDs whatever the count: with two EPD scenarios and
        /// DurabilityIsAnchorMode true, this still returns false.
        /// </summary>
        public bool IsAnyEPD => ((_scenarioManager.CurrentScenario.EPDScenarios.Count > 0)&&(IsNotAnchorMode));

        
        
        public bool PrintEPDs
        {
            get { return _printEPDs; }
            set
            {
                // Returning on an unchanged value avoids raising a notification the view would
                // only echo back.
                if (_printEPDs == value)
                    return;

                _printEPDs = value;

                RaisePropertyChanged("PrintEPDs");
            }
        }

        public bool PrintEPDTable 
        { get => _printEPDTable;
             set {
                if (_printEPDTable == value) return;
                _printEPDTable = value;
                RaisePropertyChanged();
             } }

        /// <summary>
        /// True only when the head wall's copied EPD tab shows the comparison and at least one EPD
        /// scenario is marked IsCompared; for example, ShowComparison true with no scenario
        /// compared gives false. It reads DurabilityViewModelToPrint, so it is meaningful only
        /// after HeadWallPrintHandler.Load has filled it.
        /// </summary>
        public bool ActivatePrintEPDScenario
        {
            get
            {
                if (HeadWallPrintHandler.DurabilityViewModelToPrint.EPDTabViewModel.ShowComparison)
                    return HeadWallPrintHandler.DurabilityViewModelToPrint.EPDTabViewModel.Scenarios.Any(n => n.IsCompared);
                else
                    return false;
            }
        }

        public bool PrintEPDComparisonTable
        {
            get { return _printEPDComparisonTable; }
            set
            {
                if (_printEPDComparisonTable == value)
                    return;

                _printEPDComparisonTable = value;

                RaisePropertyChanged("PrintEPDComparisonTable");
            }
        }

        public bool PrintAnchors 
        { get => _printAnchors;
        set {
                if (_printAnchors == value) return;
                _printAnchors = value;
                RaisePropertyChanged();
            } 
        }

        /// <summary>
        /// Private backing store for PrintAnchorLoadEccentricResult; unlike the other print flags
        /// it starts false.
        /// </summary>
        private bool _printAnchorLoadEccentricResult { get; set; }

        public bool PrintAnchorLoadEccentricResult 
        { get => _printAnchorLoadEccentricResult;
        set {
                if (_printAnchorLoadEccentricResult == value) return;
                _printAnchorLoadEccentricResult = value;
                RaisePropertyChanged();
            } 
        }

        #endregion

        #region Methods

        public void Close()
        {
            // Does nothing if Load has not yet supplied a window.
            _window?.Close();
        }

        /// <summary>
        /// Keeps the window so Close can shut it, then prepares both walls before reading any
        /// option that depends on their copies.
        /// </summary>
        public void Load(Window window)
        {
            _window = window;

            // Each handler copies the scenario manager, sets its wall display type and runs the
            // calculations, so the printed results do not touch the view models already on screen.
            HeadWallPrintHandler.Load(WallDisplayType.HeadWall);

            AnchorWallPrintHandler.Load(WallDisplayType.AnchorWall);


            // Must run after the head wall handler is loaded, because ActivatePrintEPDScenario
            // reads its copied EPD tab. Load only ever sets the comparison table to false, never
            // back to true, so once cleared it stays off on later loads unless the user sets it
            // again.
            if(!ActivatePrintEPDScenario)
                PrintEPDComparisonTable = false;


            // In anchor mode no EPD output is printed, which matches IsAnyEPD returning false.
            if (ConfigurationHandler.DurabilityIsAnchorMode)
            {
                PrintEPDs = false;
                PrintEPDTable = false;
                PrintEPDComparisonTable = false;
            }
        }
        #endregion

        /// <summary>
        /// The base call stores the scenario manager used by the computed flags; the handlers keep
        /// the same manager and copy it in their own Load.
        /// </summary>
        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<Business.Durability.Interface.IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            HeadWallPrintHandler.SetProjectContext(project);
            AnchorWallPrintHandler.SetProjectContext(project);
        }

        /// <summary>
        /// Title is the only text here that comes from the language provider, so it is the only
        /// property re-raised when the language changes.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("Title");
        }


        #region Update

        /// <summary>
        /// Re-raises every bound flag, because the computed ones have no setter to signal when the
        /// scenario or configuration changes. The handlers' own Update is not called here.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("IsModeEccentric");
            RaisePropertyChanged("IsAnchorWallPresent");
            RaisePropertyChanged("PrintAnchors");


            RaisePropertyChanged("PrintEPDs");
            RaisePropertyChanged("PrintEPDComparisonTable");


            RaisePropertyChanged("ActivatePrintEPDScenario");
            RaisePropertyChanged("PrintEPDTable");
            RaisePropertyChanged("IsAnyAnchor");
            RaisePropertyChanged("IsNotAnchorMode");
            RaisePropertyChanged("IsAnyEPD");
            RaisePropertyChanged("AnchorWallPrintHandler");
            RaisePropertyChanged("HeadWallPrintHandler");
            RaisePropertyChanged("PrintAnchorLoadEccentricResult");

        }

        public override void ResetValues()
        {
         
        }

        /// <summary>
        /// Left empty: the model data is read by the handlers' copied view models during Load.
        /// </summary>
        public override void SyncWithModel()
        {
   
            }

        #endregion

    }
}
