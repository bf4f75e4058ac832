/*
 * Hosts the loads tab. It owns the linear, distributed and Boussinesq load lists, the front and
 * back Caquot loads and the wave loads, plus four help-figure view models. Context setting, reset,
 * sync and update calls are passed to the six editing children in a fixed order. The show commands
 * open a help figure by sending a dialog message that includes the parent window.
 */
using System.Windows;
using System.Windows.Input;
using Business.Dralelia.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class DraleliaLoadsTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaLoadsTabViewModel
    {
        public DraleliaLoadsTabViewModel() : base()
        {
        }

        /// <summary>
        /// Each editing child gets this tab as its undo root, so their edits are tracked at the tab
        /// level. The image view models are only stored, with no undo root.
        /// </summary>
        [InjectionConstructor]
        public DraleliaLoadsTabViewModel(IMessenger messenger, ILinearLoadsListViewModel linearLoadsList,
            IDistributedLoadsListViewModel distributedLoadsList, IBoussinesqLoadsListViewModel boussinesqLoadsList,
            IBackCaquotLoadsViewModel backCaquotLoads, IFrontCaquotLoadsViewModel frontCaquotLoads,
            IBoussinesqImageViewModel boussinesqImage, ICaquotImageViewModel caquotImage,
            IDistributedLoadImageViewModel distributedLoadImage, ILinearLoadsImageViewModel linearLoadImage,
            IWaveLoadsViewModel waveLoads) : base(messenger, RegisterToken.All)
        {
            UndoRootValue = this;

            LinearLoadsList = linearLoadsList;
            LinearLoadsList.UndoRootValue = this;
            DistributedLoadsList = distributedLoadsList;
            DistributedLoadsList.UndoRootValue = this;
            BoussinesqLoadsList = boussinesqLoadsList;
            BoussinesqLoadsList.UndoRootValue = this;

            BackCaquotLoads = backCaquotLoads;
            BackCaquotLoads.UndoRootValue = this;
            FrontCaquotLoads = frontCaquotLoads;
            FrontCaquotLoads.UndoRootValue = this;
            WaveLoads = waveLoads;
            WaveLoads.UndoRootValue = this;

            BoussinesqImage = boussinesqImage;
            CaquotImage = caquotImage;
            DistributedLoadImage = distributedLoadImage;
            LinearLoadImage = linearLoadImage;
        }


        public IBoussinesqImageViewModel BoussinesqImage { get; set; }
        public ICaquotImageViewModel CaquotImage { get; set; }
        public IDistributedLoadImageViewModel DistributedLoadImage { get; set; }
        public ILinearLoadsImageViewModel LinearLoadImage { get; set; }

        public ILinearLoadsListViewModel LinearLoadsList { get; set; }
        public IDistributedLoadsListViewModel DistributedLoadsList { get; set; }
        public IBoussinesqLoadsListViewModel BoussinesqLoadsList { get; set; }

        public IBackCaquotLoadsViewModel BackCaquotLoads { get; set; }
        public IFrontCaquotLoadsViewModel FrontCaquotLoads { get; set; }
        public IWaveLoadsViewModel WaveLoads { get; set; }

        /// <summary>
        /// True only when the scenario manager's wall display type is HeadWall.
        /// </summary>
        public bool IsHeadWall => _scenarioManager.WallDisplayType == WallDisplayType.HeadWall;

        public bool IsMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7;

        /// <summary>
        /// Created on first access and cached, so bindings always get the same command instance.
        /// </summary>
        public ICommand ShowCaquotImageCommand
        {
            get
            {
                if (_showCaquotImageCommand == null)
                    _showCaquotImageCommand = new RelayCommand<Window>(x => ShowHelpFigure(CaquotImage, x));

                return _showCaquotImageCommand;
            }
        }
        private ICommand _showCaquotImageCommand;

        public ICommand ShowBoussinesqImageCommand
        {
            get
            {
                if (_showBoussinesqImageCommand == null)
                    _showBoussinesqImageCommand = new RelayCommand<Window>(x => ShowHelpFigure(BoussinesqImage, x));

                return _showBoussinesqImageCommand;
            }
        }
        private ICommand _showBoussinesqImageCommand;

        public ICommand ShowLinearLoadsImageCommand
        {
            get
            {
                if (_showLinearLoadsImageCommand == null)
                    _showLinearLoadsImageCommand = new RelayCommand<Window>(x => ShowHelpFigure(LinearLoadImage, x));

                return _showLinearLoadsImageCommand;
            }
        }
        private ICommand _showLinearLoadsImageCommand;

        public ICommand ShowDistributedLoadsImageCommand
        {
            get
            {
                if (_showDistributedLoadsImageCommand == null)
                    _showDistributedLoadsImageCommand = new RelayCommand<Window>(x => ShowHelpFigure(DistributedLoadImage, x));

                return _showDistributedLoadsImageCommand;
            }
        }
        private ICommand _showDistributedLoadsImageCommand;

        /// <summary>
        /// Each of the four help windows is closed after the base popups; Close does nothing on a
        /// figure whose window was never loaded.
        /// </summary>
        public override void CloseHelpPopups()
        {
            base.CloseHelpPopups();
            CaquotImage.Close();
            BoussinesqImage.Close();
            LinearLoadImage.Close();
            DistributedLoadImage.Close();
        }

        /// <summary>
        /// Opening the dialog is left to whoever receives OnOpenDialogMessage; this only passes the
        /// figure's view model and the parent window.
        /// </summary>
        private void ShowHelpFigure(IHandleWindow viewModel, Window parent)
        {
            Messenger.Send<OnOpenDialogMessage>(new OnOpenDialogMessage(viewModel, parent));
        }


        /// <summary>
        /// The base context is set first. The children are then reached through null checks,
        /// because the parameterless constructor leaves them null.
        /// </summary>
        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);

            LinearLoadsList?.SetProjectContext(project);
            DistributedLoadsList?.SetProjectContext(project);
            BoussinesqLoadsList?.SetProjectContext(project);

            FrontCaquotLoads?.SetProjectContext(project);
            BackCaquotLoads?.SetProjectContext(project);
            WaveLoads?.SetProjectContext(project);
        }

        /// <summary>
        /// Only forwards the reset to the six children; there is no base call.
        /// </summary>
        public override void ResetValues()
        {
            LinearLoadsList?.ResetValues();
            DistributedLoadsList?.ResetValues();
            BoussinesqLoadsList?.ResetValues();

            FrontCaquotLoads?.ResetValues();
            BackCaquotLoads?.ResetValues();
            WaveLoads?.ResetValues();
        }

        /// <summary>
        /// Syncs the three lists first, then the front Caquot, back Caquot and wave loads.
        /// </summary>
        public override void SyncWithModel()
        {
            LinearLoadsList?.SyncWithModel();
            DistributedLoadsList?.SyncWithModel();
            BoussinesqLoadsList?.SyncWithModel();
            FrontCaquotLoads?.SyncWithModel();
            BackCaquotLoads?.SyncWithModel();
            WaveLoads?.SyncWithModel();
        }

        /// <summary>
        /// The tab's own flags are raised before the children are updated, so headers switch
        /// together with the rows.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(ElevationDefinition));
            RaisePropertyChanged(nameof(IsHeadWall));
            RaisePropertyChanged(nameof(IsMethodEurocode));

            LinearLoadsList?.Update();
            DistributedLoadsList?.Update();
            BoussinesqLoadsList?.Update();
            FrontCaquotLoads?.Update();
            BackCaquotLoads?.Update();
            WaveLoads?.Update();
        }
    }
}
