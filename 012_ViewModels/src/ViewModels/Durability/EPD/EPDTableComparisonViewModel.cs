/*
 * Builds comparison tables of EPD line totals across several result syntheses. CreateVmLines fills
 * Lines with graph line view models from one synthesis, and Model holds the syntheses to compare.
 * CreateTable, which Update runs, crosses the two: for each line it takes, from each synthesis in
 * Model, the total of the line with the same Id, and files the row into one of three grids by
 * IdType. Title1 to Title3 name those grids in the configured language.
 */
using System.Collections.ObjectModel;
using Unity;
using Business.Durability.EPD;
using Business.Durability.Enums;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDTableComparisonViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDTableComparisonViewModel
    {
        public EPDTableComparisonViewModel()
            : base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public EPDTableComparisonViewModel(IMessenger messenger) : base(messenger, RegisterToken.Durability)
        {
        }
        /// <summary>
        /// Lines and Model are filled from outside through CreateVmLines and the public setters.
        /// Nothing here keeps them in step.
        /// </summary>
        public ObservableCollection<IEPDLineSynthesisViewModel> Lines { get; set; } = new ObservableCollection<IEPDLineSynthesisViewModel>();
        public ObservableCollection<IEPDResultSynthesis> Model { get; set; } = new ObservableCollection<IEPDResultSynthesis>();
        public ObservableCollection<ITableComparisonLineViewModel> GridLines1 { get; set; } = new ObservableCollection<ITableComparisonLineViewModel>();
        public ObservableCollection<ITableComparisonLineViewModel> GridLines2 { get; set; } = new ObservableCollection<ITableComparisonLineViewModel>();
        public ObservableCollection<ITableComparisonLineViewModel> GridLines3 { get; set; } = new ObservableCollection<ITableComparisonLineViewModel>();
        /// <summary>
        /// This is a plain settable flag that this class never computes.
        /// </summary>
        public bool ShowTransport { get; set; }

        /// <summary>
        /// Each title uses the fixed type id of its grid, 1, 2 or 3, in the current full language.
        /// </summary>
        public string Title1 => _provider.GetEPDType(ConfigurationHandler.GetFullLanguage(), 1);

        public string Title2 => _provider.GetEPDType(ConfigurationHandler.GetFullLanguage(), 2);

        public string Title3 => _provider.GetEPDType(ConfigurationHandler.GetFullLanguage(), 3);

        public void CreateTable()
        {
            // New collections are created on every call so that rows never pile up between runs.
            // Update raises the properties afterwards so bindings pick up the new instances.
            GridLines1 = new ObservableCollection<ITableComparisonLineViewModel>();
            GridLines2 = new ObservableCollection<ITableComparisonLineViewModel>();
            GridLines3 = new ObservableCollection<ITableComparisonLineViewModel>();

            // With Lines null, all three grids stay empty.
            if (Lines == null)
            {
                return;
            }

            foreach (var vmLine in this.Lines)
            {
                TableComparisonLineViewModel vm = new TableComparisonLineViewModel(Messenger, vmLine.LineSynthesis);
                foreach (var epdRes in Model)
                {
                    foreach (var line in epdRes.Lines)
                    {
                        if (vmLine.LineSynthesis.Id == line.Id)
                        {
                            // Each synthesis adds one pair at most, in Model order. Example:
                            // syntheses for scenarios 1 and 4 that both contain the line give two
                            // totals, such as 1.250e+002 with "1" and 9.800e+001 with "4". A
                            // synthesis without the Id adds nothing.
                            vm.Totals.Add(new Pair<string, string>(line.SumWallLine.Total.ToString("e3"), epdRes.ScenarioNumber.ToString()));
                            break;
                        }
                    }
                }

                // Rows whose IdType is not 1, 2 or 3 are built but placed in no grid.
                if (vmLine.LineSynthesis.IdType == 1)
                {
                    GridLines1.Add(vm);
                }
                else if (vmLine.LineSynthesis.IdType == 2)
                {
                    GridLines2.Add(vm);
                }
                else if (vmLine.LineSynthesis.IdType == 3)
                {
                    GridLines3.Add(vm);
                }               
            }
        }

        public void CreateVmLines(IEPDResultSynthesis ResultSynthesis, IEPDScenario scenario)
        {
            // A null synthesis leaves the current Lines untouched.
            if (ResultSynthesis == null)
            {
                return;
            }
            // A new collection replaces the old one rather than clearing it.
            Lines = new ObservableCollection<IEPDLineSynthesisViewModel>();
            ResultSynthesis.Lines.ForEach(x =>
            {
                var vm = new EPDLineGraphSynthesisViewModel(Messenger, x, scenario);
                // Each line receives the scenario manager held at the moment it is created.
                vm.SetProjectContext(_scenarioManager);
                Lines.Add(vm);
            });
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            // Passes the new project on to every line that already exists.
            foreach (var line in this.Lines)
            {
                line.SetProjectContext(project);
            }
        }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            // The table is rebuilt before the grids are raised so the view reads the fresh
            // collections.
            CreateTable();
            RaisePropertyChanged(() => GridLines1);
            RaisePropertyChanged(() => GridLines2);
            RaisePropertyChanged(() => GridLines3);            
            RaisePropertyChanged(() => Model);
        }
    }
}
