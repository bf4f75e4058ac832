using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using Common.Logging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
	public class EPDAnchorWallParametersViewModel : EPDWallParametersViewModel, IEPDAnchorWallParametersViewModel
	{
		public EPDAnchorWallParametersViewModel()
        {
        }

        [InjectionConstructor]
        public EPDAnchorWallParametersViewModel(IMessenger messenger, IEPDScenario epdScenario) : base(messenger, epdScenario) { }

		/// <summary>
		/// Prefixes the anchor wall label to the base title for the results view.
		/// </summary>
		public override string ResultWallTitle
		{
			get
			{
				return LanguageProvider.Get("AnchorWall") + " - " + base.ResultWallTitle;
			}
		}

		// Check the inclusion of the parameter : returns false if to exclude
		protected override bool CheckCuttingLength(Length x)
		{
			// When both walls share parameters, anchor cutting values are excluded and only the
			// head wall values count.
			if (EpdScenario.AreWallParametersCommon)
			{
				return false;
			}
			return base.CheckCuttingLength(x);
		}

		// Check the inclusion of the parameter : returns false if to exclude
		protected override bool CheckCuttingPercentage(double x)
		{
			if (EpdScenario.AreWallParametersCommon)
			{
				return false;
			}
			return base.CheckCuttingPercentage(x);
		}

		protected override IWall _wall
		{
			get
			{
				return _scenarioManager.CurrentScenario.AnchorWall;
			}
		}

		public override IEPDWallParameters WallParameters
		{
			get
			{
				// The anchor parameters depend on the current project, so they are fetched on each
				// read rather than stored.
				return EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario);
			}
		}

		public override IEPDWallParameters RealWallParameters
		{
			get
			{
				return EpdScenario.RealAnchorWallParameters;
			}
		}
	}
}
