/*
 * Adapts the shared EPD wall parameter view model to the head wall by pointing its wall and
 * parameter lookups at head-wall data and prefixing the result title with a localized label.
 */
using Business.Durability.EPD;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Durability.EPD
{	
	public class EPDHeadWallParametersViewModel : EPDWallParametersViewModel, IEPDHeadWallParametersViewModel
	{
		public EPDHeadWallParametersViewModel() : base() {}

		[InjectionConstructor]
		public EPDHeadWallParametersViewModel(IMessenger messenger, IEPDScenario epdScenario) : base(messenger, epdScenario){}

		#region Properties

		public override string ResultWallTitle => Common.Language.LanguageProvider.Get("HeadWall") + " - " + base.ResultWallTitle;

		#endregion

		protected override IWall _wall => _scenarioManager.CurrentScenario.HeadWall;
		public override IEPDWallParameters WallParameters => EpdScenario.HeadWallParameters;
		/// <summary>
		/// Returns the same object as WallParameters, so both properties read the scenario's
		/// head-wall parameters.
		/// </summary>
		public override IEPDWallParameters RealWallParameters => WallParameters;
	}
}
