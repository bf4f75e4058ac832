/*
 * Lists a wall's Boussinesq loads. The generic base handles the collection for the wall that
 * _modelContainer returns. CreateChildViewModel wraps each IBoussinesqLoads model in a
 * BoussinesqLoadsViewModel that shares this messenger. IsMethodEurocode tells the view whether the
 * current scenario uses Eurocode7.
 */
using Common;
using Common.Enums;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
	public class BoussinesqLoadsListViewModel : HandleListViewModel<IBoussinesqLoadsViewModel, IDraleliaViewModel, IBoussinesqLoads, IWall, IDraleliaScenario>, IBoussinesqLoadsListViewModel
	{

		public BoussinesqLoadsListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider, RegisterToken.Dralelia)
		{

		}
		#region Getters/Setters
		protected override IWall _modelContainer
		{
			get { return _wall; }
		}

		public bool IsMethodEurocode
		{
			get { return _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7; }
		}

		#endregion

		protected override IBoussinesqLoadsViewModel CreateChildViewModel(IBoussinesqLoads model)
		{
			return new BoussinesqLoadsViewModel(Messenger, model);
		}
	

		public override void Update()
		{
			base.Update();
			// IsMethodEurocode is computed from the current scenario, so it is raised again on
			// every refresh after the base update.
			RaisePropertyChanged("IsMethodEurocode");
		}
	}
}
