/*
 * Wraps one gamma standard for display and exposes its name in the current interface language. The
 * standard is fixed at construction and nothing is written back to it.
 */
using Business.Durability.Interface;
using Common.Configuration;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class GammaStandardViewModel : HandleDataViewModel<IDurabilityScenario>, IGammaStandardViewModel
	{
		#region Constructors

		public GammaStandardViewModel(IMessenger messenger, IGammaStandard gammaStandard) : base(messenger)
		{
			GammaStandard = gammaStandard;
		}

		#endregion Constructors

		#region Properties

		public IGammaStandard GammaStandard { get; }

		public string Name
		{
			// Read fresh on each access with the full language code, so raising Name from Update
			// makes the view show the name for the current language.
			get { return GammaStandard.Names[ConfigurationHandler.GetFullLanguage()]; }
		}

		#endregion Properties

		public override void ResetValues()
		{
		}

		public override void SyncWithModel()
		{
		}

		public override void Update()
		{
			RaisePropertyChanged(nameof(Name));
		}
	}
}
