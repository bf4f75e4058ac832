/*
 * Edits one Boussinesq load that can sit on either side of a wall. The string properties A and L
 * convert between the model's meters and the current unit system. They are validated by a
 * BoussinesqLoadsValidatable and send an OnDataChangedMessage after each edit. Switching side
 * records an undo step and moves the load object from one side's BoussinesqLoads list to the
 * other's. The validatable depends on the side, the wall and the scenario, so SetProjectContext,
 * SyncWithModel and the side setter each rebuild it.
 */
using System.CodeDom;
using System.Collections.Generic;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using System;
using Common;
using GalaSoft.MvvmLight.Messaging;
using Common.Language;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using CommonServiceLocator;
using Common.Extensions;

namespace ViewModels.ViewModels.Dralelia.Loads
{
	public class BoussinesqLoadsViewModel : SoilLoadsViewModel, IBoussinesqLoadsViewModel
	{
		/// <summary>
		/// The list order defines the selector mapping: index 0 is FrontSide and index 1 is
		/// BackSide.
		/// </summary>
		public List<SideType> SideTypes { get; } = new List<SideType> { SideType.FrontSide, SideType.BackSide };

		[Unity.InjectionConstructor]
		public BoussinesqLoadsViewModel(IMessenger messenger, IBoussinesqLoads loads) : base(messenger, loads)
		{

		}

		#region Getters/Setters
		public IBoussinesqLoads Model
        {
            get
            {
                return (_loads as IBoussinesqLoads);
            }
        }

		/// <summary>
		/// Follows the load's current side, so the ground level it returns changes when the side is
		/// switched.
		/// </summary>
		protected override INaturalGroundLevel _groundlevel
		{
			get { return Model.Side == SideType.BackSide ? _wall.BackSideProperties.Soil.GroundLevel : _wall.FrontSideProperties.Soil.GroundLevel; }
		}

		public string SideName
		{
			get { return LanguageProvider.Get(Model.Side.GetDescription()); }
		}

		/// <summary>
		/// Maps the model's side to a list position; a side not found in SideTypes reads as 0
		/// (FrontSide). The setter writes the side straight into the model, with no undo entry and
		/// no notification.
		/// </summary>
		private int _sideSelectedIndex
		{
			get
			{
				var index = SideTypes.FindIndex(x => x == Model.Side);
				return index != -1 ? index : 0;
			}
			set
			{
				Model.Side = SideTypes[value];
			}
		}

		public int SideSelectedIndex
		{
			get
			{
				return _sideSelectedIndex;
			}
			set
			{
				// An unchanged index is ignored, and so is -1, which a WPF selector reports when
				// it has no selection.
				if (value == SideSelectedIndex || value == -1) return;

				// The undo entry is recorded with the old index before the model's side is
				// overwritten.
				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SideSelectedIndex", _sideSelectedIndex, value, "SideSelectedIndex Changed");
				_sideSelectedIndex = value;

                // Move the load to the other side of the wall
                IBoussinesqLoads wallLoad = Model;

                // The model's side already holds the new value here. The load is removed from the
                // old side's list and added to the new side's list, so the wall's collections
                // follow the switch.
                if (SideTypes[value] == SideType.BackSide)
                {
                    _wall.FrontSideProperties.BoussinesqLoads.Remove(wallLoad);
                    _wall.BackSideProperties.BoussinesqLoads.Add(wallLoad);
                }
                else
                {
                    _wall.BackSideProperties.BoussinesqLoads.Remove(wallLoad);
                    _wall.FrontSideProperties.BoussinesqLoads.Add(wallLoad);
                }

				// Rebuilt after the move because _groundlevel now resolves to the soil of the new
				// side.
				_validatable = new BoussinesqLoadsValidatable(Model, _scenarioManager.CurrentScenario, _wall, _wallType, _groundlevel, _provider);

				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public override DataValueType QValueType
		{
			get { return DataValueType.LoadsQ; }
		}

		private WallDisplayType _wallType
		{
			// Compares references with the scenario's head wall; any other wall counts as the
			// anchor wall.
			get { return _wall == _scenarioManager.CurrentScenario.HeadWall ? WallDisplayType.HeadWall : WallDisplayType.AnchorWall; }
		}

		private string _aError
		{
			get
			{
				var error = LanguageProvider.GetError("LoadsAError");

				// In a head wall and anchor wall project, a load on the head wall's back side or
				// on the anchor wall's front side gets an extra message line. That line gives the
				// limit a + L ≤ distance between walls, formatted in the current unit system.
				if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
				{
					if (((_wallType == WallDisplayType.HeadWall && Model.Side == SideType.BackSide) || (_wallType == WallDisplayType.AnchorWall && Model.Side == SideType.FrontSide)))
					{
						error += Environment.NewLine;
						error += "a + L ≤ " + UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.DistanceBetweenWalls)
								.FromMetersOrFeet(CurrentSystemUnit);
					}
				}

				return error;
			}
		}

		public UnitsNet.Length _a
		{
			get { return UnitsNet.Length.FromMeters(Model.A); }
			set { Model.A = value.Meters; }
		}

		public string A
		{
			get
			{
				// Each time the binding reads A, the check runs again and the field's error state
				// is updated.
				CheckFieldInError("A", _boussinesqLoadsValidatable.CheckA(Model.A), DataValueType.LoadsA, _aError);

				return _a.FromMetersOrFeet(CurrentSystemUnit);
			}
			set
			{
				// SetPropertyNew receives the typed text, the current length and a check in
				// meters, and its result is written back to Model.A. The data-changed message then
				// goes to IDraleliaViewModel recipients.
				_a = SetPropertyNew(value, _a, () => A, "A", DataValueType.LoadsA,
					_a, x => _boussinesqLoadsValidatable.CheckA(x.Meters), _aError);
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		private string _lError
		{
			get
			{
				var error = LanguageProvider.GetError("LoadsLError");

				if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
				{
					// Uses the same condition and appends the same limit as the a error, because
					// the limit covers a and L together.
					if (((_wallType == WallDisplayType.HeadWall && Model.Side == SideType.BackSide) || (_wallType == WallDisplayType.AnchorWall && Model.Side == SideType.FrontSide)))
					{
						error += Environment.NewLine;
						error += "a + L ≤ " + UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.DistanceBetweenWalls)
								.FromMetersOrFeet(CurrentSystemUnit);
					}
				}

				return error;
			}
		}

		public UnitsNet.Length _l
		{
			get { return UnitsNet.Length.FromMeters(Model.L); }
			set { Model.L = value.Meters; }
		}

		public string L
		{
			get
			{
				CheckFieldInError("L", _boussinesqLoadsValidatable.CheckL(Model.L), DataValueType.LoadsL, _lError);

				return _l.FromMetersOrFeet(CurrentSystemUnit);
			}
			set
			{
				_l = SetPropertyNew(value, _l, () => L, "L", DataValueType.LoadsL,
					_l, x => _boussinesqLoadsValidatable.CheckL(x.Meters), _lError);
				Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
			}
		}

		public string AlphaE
		{
			// Read-only value shown with two decimals through the N2 format.
			get { return Model.AlphaE.FromDouble("N2"); }
		}

		private BoussinesqLoadsValidatable _boussinesqLoadsValidatable
		{
			get { return _validatable as BoussinesqLoadsValidatable; }
		}

		protected override SideType SideType
		{
			get { return Model.Side; }
		}
		#endregion

		public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
		{
			base.SetProjectContext(project);
            // Built after the base call from the scenario, the wall, the wall type and the ground
            // level of the load's side.
            _validatable = new BoussinesqLoadsValidatable(Model, _scenarioManager.CurrentScenario, _wall, _wallType, _groundlevel, _provider);
		}

		public override void SyncWithModel()
		{
			// Only the validatable is rebuilt here; the base implementation is not called.
			_validatable = new BoussinesqLoadsValidatable(Model, _scenarioManager.CurrentScenario, _wall, _wallType, _groundlevel, _provider);
		}

		public override void Update()
		{
			base.Update();
			RaisePropertyChanged("A");
			RaisePropertyChanged("L");
			RaisePropertyChanged("AlphaE");
			// Raising SideSelectedIndex together with A and L makes the view read the side again
			// and run both checks again.
			RaisePropertyChanged("SideSelectedIndex");
		}
	}
}
