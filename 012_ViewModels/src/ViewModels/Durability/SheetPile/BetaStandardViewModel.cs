/*
 * Wraps one beta standard for display and exposes its name in the current interface language. The
 * standard is fixed at construction and nothing is written back to it.
 */
using Business.Durability;
using Business.Durability.Interface;
using Common.Configuration;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class BetaStandardViewModel : HandleDataViewModel<IDurabilityScenario>, IBetaStandardViewModel
	{
		#region Constructors

		public BetaStandardViewModel(IMessenger messenger, BetaStandard betaStandard) : base(messenger)
		{
			BetaStandard = betaStandard;
		}

		#endregion Constructors

		#region Properties

		public BetaStandard BetaStandard { get; }

		public string Name
		{
			// The name is looked up with the full language code on each read. That is why raising
			// Name from Update makes the view show the name for the current language.
			get { return BetaStandard.Names[ConfigurationHandler.GetFullLanguage()]; }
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
