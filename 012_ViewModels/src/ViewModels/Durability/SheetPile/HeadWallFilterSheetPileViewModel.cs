/*
 * Edits the sheet-pile filter of the current scenario's head wall. All flags, limits, edit rules
 * and messages come from the base filter view model; only the wall it targets is different.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class HeadWallFilterSheetPileViewModel : FilterSheetPileViewModel, IHeadWallFilterSheetPileViewModel
	{
		#region Constructors

		public HeadWallFilterSheetPileViewModel()
		{
		}

		[InjectionConstructor]
		public HeadWallFilterSheetPileViewModel(IMessenger messenger) : base(messenger)
		{
		}

		#endregion Constructors

		#region Properties

		protected override IWall _wall
		{
			// This is evaluated on every access, so after a scenario switch the filter follows the
			// new scenario's head wall.
			get { return _scenarioManager.CurrentScenario.HeadWall; }
		}

		#endregion Properties
	}
}
