/*
 * Drives the project tab of a Dralelia scenario: calculation method, factors approach, elevation
 * definition, notes, calculation step, seismic option, project type and distance between walls.
 * Every property reads and writes _scenarioManager.CurrentScenario directly. Most public setters
 * record a MonitoredUndo change before writing, then broadcast OnDataChangedMessage to
 * IDraleliaViewModel recipients. Lengths are stored in meters, shown through FromMetersOrFeet and
 * checked by a DraleliaScenarioValidatable that SetProjectContext and SyncWithModel rebuild. The
 * nested factors view model opens as a dialog and follows this tab through SetProjectContext,
 * ResetValues, SyncWithModel and Update.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using Business.Dralelia;
using System.Windows.Input;
using Common;
using Business.Shared.Interface;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Common.Language;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using Common.Extensions;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Project
{
	public class DraleliaProjectTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaProjectTabViewModel
	{
		#region Getters/Setters

		/// <summary>
		/// Index 0 is Elevation and index 1 is Depth; the selected index maps through this order.
		/// </summary>
		public List<ElevationDefinitionType> ElevationDefinitions { get; } = new List<ElevationDefinitionType> { ElevationDefinitionType.Elevation, ElevationDefinitionType.Depth };

		#endregion

		#region Command

		private ICommand _showFactorsCommand;

		#endregion

		/// <summary>
		/// Created in SetProjectContext and SyncWithModel. CalculationStep and DistanceBetweenWalls
		/// call it, so they need a project context before they are read.
		/// </summary>
		private DraleliaScenarioValidatable _validatable;

		public DraleliaProjectTabViewModel() : base()
		{
		}

		[Unity.InjectionConstructor]
		public DraleliaProjectTabViewModel(IMessenger messenger, IDraleliaFactorsViewModel factors) : base(messenger, RegisterToken.Dralelia)
		{
			UndoRootValue = this;
			Factors = factors;
			// The approach list takes its order from the provider's Eurocode factor sets, so a
			// selected index is a position in that list.
			FactorsApproach = _provider.GetEurocodeDraleliaFactors()
				.ConvertAll(x => { return x.FactorsType; });
		}

		#region Getters/Setters

		public IDraleliaFactorsViewModel Factors { get; set; }

		public ICommand ShowFactorsCommand
		{
			get
			{
				// The command is created on first access; its parameter is the window that becomes
				// the dialog's parent.
				if (_showFactorsCommand == null)
				{
					_showFactorsCommand = new RelayCommand<Window>(x =>
					{
						ShowFactors(x);
					});
				}

				return _showFactorsCommand;
			}
		}

		public bool IsFactorsEnabled
		{
			// Factors are editable only when the method is Eurocode7.
			get { return _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7; }
		}

		public List<DraleliaFactorsApproachType> FactorsApproach { get; }


		public string SelectedFactorsApproach
		{
			get
			{
				// Returns an empty string when nothing is selected or the list is missing.
				// Otherwise the resource key is built from the enum name; for example, Custom
				// gives DraleliaFactorsApproachType_Custom.
				if (FactorsApproachSelectedIndex == -1 || FactorsApproach == null || FactorsApproachSelectedIndex > FactorsApproach.Count)
				{
					return "";
				}

				return LanguageProvider.Get("DraleliaFactorsApproachType_" + FactorsApproach[FactorsApproachSelectedIndex].ToString());
			}
		}

		private int _factorsApproachSelectedIndex
		{
			get
			{
                // Looks up the type of the scenario's current factors; a type not in the list
                // reads as index 0.
                var index = FactorsApproach.FindIndex(x => x == _scenarioManager.CurrentScenario.Factors.FactorsType);
				return index != -1 ? index : 0;
			}
			set
			{
				var selected = FactorsApproach[value];

                // Custom switches to the scenario's own CustomFactor set instead of one of the
                // provider's sets.
                if (selected == DraleliaFactorsApproachType.Custom)
                {
					_scenarioManager.CurrentScenario.Factors = _scenarioManager.CurrentScenario.CustomFactor;
                }
                else
				{
					double _sfValue = _scenarioManager.CurrentScenario.Factors.ClassicalSf;

					// The provider set with the selected type goes through CopyFrom before it
					// becomes the scenario's factors.
					_scenarioManager.CurrentScenario.Factors = _provider.GetEurocodeDraleliaFactors().Find(x => x.FactorsType == selected).CopyFrom();
					
					// Keep the same safety factor
					_scenarioManager.CurrentScenario.Factors.ClassicalSf = _sfValue;
				}
			}
		}

		public int FactorsApproachSelectedIndex
		{
			get
			{
				return _factorsApproachSelectedIndex;
			}
			set
			{
				// An unchanged index is ignored, and so is -1, which a selector reports when
				// nothing is selected.
				if (value == FactorsApproachSelectedIndex || value  == -1) return;

				// The old index is captured for undo before the factors are replaced.
				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "FactorsApproachSelectedIndex", _factorsApproachSelectedIndex, value, "FactorsApproachSelectedIndex Changed");
				_factorsApproachSelectedIndex = value;

				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public string SelectedElevationDefinition
		{
			get
			{
				if (ElevationDefinitionSelectedIndex == -1 || ElevationDefinitions == null || ElevationDefinitionSelectedIndex > ElevationDefinitions.Count)
				{
					return "";
				}

				return LanguageProvider.Get("ElevationDefinitionType_" + ElevationDefinitions[ElevationDefinitionSelectedIndex].ToString());
			}
		}

		private int _elevationDefinitionSelectedIndex
		{
			get
			{
				// A definition not in the list reads as 0, which is Elevation.
				var index = ElevationDefinitions.FindIndex(x => x == _scenarioManager.CurrentScenario.ElevationDefinition);
				return index != -1 ? index : 0;
			}
			set
			{
				_scenarioManager.CurrentScenario.ElevationDefinition = ElevationDefinitions[value];
			}
		}

		public int ElevationDefinitionSelectedIndex
		{
			get
			{
				return _elevationDefinitionSelectedIndex;
			}
			set
			{
				if (value == ElevationDefinitionSelectedIndex || value == -1) return;

				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "ElevationDefinitionSelectedIndex", _elevationDefinitionSelectedIndex, value, "ElevationDefinitionSelectedIndex Changed");
				_elevationDefinitionSelectedIndex = value;

				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public string Description
		{
			get { return _scenarioManager.CurrentScenario.PersonnalNotes; }
			set
			{
				// Equal text is ignored, so no empty undo step is recorded. This setter raises its
				// own PropertyChanged and sends no data-changed message.
				if (_scenarioManager.CurrentScenario.PersonnalNotes == value) return;
				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Description", _scenarioManager.CurrentScenario.PersonnalNotes, value, "Description Changed");
				_scenarioManager.CurrentScenario.PersonnalNotes = value;
				RaisePropertyChanged("Description");
			}
		}

		private UnitsNet.Length _calculationStep
		{
			get { return UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.CalculationStep); }
			set { _scenarioManager.CurrentScenario.CalculationStep = value.Meters; }
		}

		public string CalculationStep
		{
			get
			{
				// The check runs on every read with null as its second argument, so the error
				// state follows the stored meters value.
				CheckFieldInError("CalculationStep", _validatable.CheckCalculationStep(_scenarioManager.CurrentScenario.CalculationStep, null), DataValueType.CalculationStep, LanguageProvider.GetError("CalculationStepError"));

				return _calculationStep.FromMetersOrFeet(CurrentSystemUnit);
			}
			set
			{
				// A rejected entry keeps the value as it was (UnitsNet holds no NaN); the validator
				// then decides if the value is accepted.
				_calculationStep = SetPropertyNew(value, _calculationStep, () => CalculationStep, "CalculationStep", DataValueType.CalculationStep,
					_calculationStep, x => _validatable.CheckCalculationStep(x.Meters, null), LanguageProvider.GetError("CalculationStepError"));
				// Sent after SetPropertyNew's result has been written to the scenario.
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public bool IsSeismicCalculation
		{
			get { return _scenarioManager.CurrentScenario.SeismicCalculation; }
			set
			{
				if (_scenarioManager.CurrentScenario.SeismicCalculation == value) return;

				// Undo captures the old flag before the scenario changes.
				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "IsSeismicCalculation", _scenarioManager.CurrentScenario.SeismicCalculation,
					value, "IsSeismicCalculation Changed");
				_scenarioManager.CurrentScenario.SeismicCalculation = value;
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		private UnitsNet.Length _distanceBetweenWalls
		{
			get { return UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.DistanceBetweenWalls); }
			set { _scenarioManager.CurrentScenario.DistanceBetweenWalls = value.Meters; }
		}

		public string DistanceBetweenWalls
		{
			get
			{
				// Validated the same way as CalculationStep: in meters, with null as the second
				// argument.
				CheckFieldInError("DistanceBetweenWalls",
					_validatable.CheckDistanceBetweenWalls(_scenarioManager.CurrentScenario.DistanceBetweenWalls, null),
					DataValueType.DistanceBetweenWalls, LanguageProvider.GetError("DistanceBetweenWallsError"));

				return _distanceBetweenWalls.FromMetersOrFeet(CurrentSystemUnit);
			}
			set
			{
				_distanceBetweenWalls = SetPropertyNew(value, _distanceBetweenWalls, () => DistanceBetweenWalls,
					"DistanceBetweenWalls", DataValueType.DistanceBetweenWalls,
					_distanceBetweenWalls, x => _validatable.CheckDistanceBetweenWalls(x.Meters, null),
					LanguageProvider.GetError("DistanceBetweenWallsError"));
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public bool ShowDistanceBetweenWalls{
			// The distance field is shown only when the scenario reports a head wall and anchor
			// wall project.
			get { return _scenarioManager.CurrentScenario.IsProjectTypeHeadWallAndAnchorWall; }
		}

		public DraleliaProjectType ProjectType
		{
			get { return _scenarioManager.CurrentScenario.ProjectType; }
			set
			{
                if (_scenarioManager.CurrentScenario.ProjectType == value)
                    return;

				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "ProjectType", _scenarioManager.CurrentScenario.ProjectType,
					value, "ProjectType Changed");
				// Changing the type also changes ShowDistanceBetweenWalls and the icon that
				// ProjectTypeImage returns.
				_scenarioManager.CurrentScenario.ProjectType = value;
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public string ProjectTypeName
		{
			get { return LanguageProvider.Get(ProjectType.ToString()); }
		}

		public string ProjectTypeImage
		{
			get
			{
				// Each known project type maps to its own packaged icon; any other value yields an
				// empty string.
				switch (ProjectType)
				{
					case DraleliaProjectType.CantileverWall:
						return "pack://application:,,,/Resources;component/Icons/Cantilever_wall.png";

					case DraleliaProjectType.AnchoredWall:
						return "pack://application:,,,/Resources;component/Icons/Anchored_wall.png";

					case DraleliaProjectType.ProppedWall:
						return "pack://application:,,,/Resources;component/Icons/Propped_wall.png";

					case DraleliaProjectType.AnchorWall:
						return "pack://application:,,,/Resources;component/Icons/Anchor_wall.png";

					case DraleliaProjectType.HeadWallAndAnchorWall:
						return "pack://application:,,,/Resources;component/Icons/Head_wall_and_anchor_wall.png";

					default:
						return "";
				}
			}
		}

		public string CalculationMethodTitle
		{
			get { return LanguageProvider.Get(_scenarioManager.CurrentScenario.CalculationMethod.ToString()); }
		}

		/// <summary>
		/// Get/set the method used by dralelia
		/// </summary>
		public DraleliaCalculationMethod CalculationMethod
		{
			get { return _scenarioManager.CurrentScenario.CalculationMethod; }
			set
			{
				// An unchanged value is ignored; otherwise undo is recorded before the write.
				// IsFactorsEnabled depends on this value.
				if (_scenarioManager.CurrentScenario.CalculationMethod == value)
					return;

				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "CalculationMethod", _scenarioManager.CurrentScenario.CalculationMethod,
					value, "CalculationMethod Changed");
				_scenarioManager.CurrentScenario.CalculationMethod = value;
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}
		#endregion

		private void ShowFactors(Window parent)
		{
			// Opens the factors view model as a dialog whose owner is the given window.
			Messenger.Send(new OnOpenDialogMessage(Factors, parent));
		}

		public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
		{
			// Runs the base call first, then gives Factors the same project, then builds the
			// validatable from the current scenario.
			base.SetProjectContext(project);

			Factors.SetProjectContext(project);

			_validatable = new DraleliaScenarioValidatable(_scenarioManager.CurrentScenario, _provider);
		}

		public override void ResetValues()
		{
			// Only the factors are reset; this tab's fields read straight from the scenario.
			Factors.ResetValues();
		}

		public override void SyncWithModel()
		{
			Factors.SyncWithModel();

            // Rebuilt so that validation uses the scenario now current in the manager.
            _validatable = new DraleliaScenarioValidatable(_scenarioManager.CurrentScenario, _provider);
		}

		public override void Update()
		{
			// Raises every bound value again after a model-wide change, then lets the factors view
			// model refresh itself.
			RaisePropertyChanged("ElevationDefinitionSelectedIndex");
			RaisePropertyChanged("FactorsApproach");
			RaisePropertyChanged("FactorsApproachSelectedIndex");
			RaisePropertyChanged("Description");
			RaisePropertyChanged("CalculationStep");
			RaisePropertyChanged("CalculationMethod");
			RaisePropertyChanged("CalculationMethodTitle");
			RaisePropertyChanged("ShowDistanceBetweenWalls");
			RaisePropertyChanged("IsSeismicCalculation");
			RaisePropertyChanged("DistanceBetweenWalls");
			RaisePropertyChanged("ProjectType");
			RaisePropertyChanged("IsFactorsEnabled");
			RaisePropertyChanged("Factors");

			Factors.Update();
		}
	}
}
