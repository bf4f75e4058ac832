/*
 * Edits the sheet-pile filter of the current scenario's anchor wall. All filter logic comes from
 * the base view model; only the wall it reads and writes is different.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class AnchorWallFilterSheetPileViewModel : FilterSheetPileViewModel, IAnchorWallFilterSheetPileViewModel
	{
		#region Constructors

		public AnchorWallFilterSheetPileViewModel()
		{
		}

		[InjectionConstructor]
		public AnchorWallFilterSheetPileViewModel(IMessenger messenger) : base(messenger)
		{
		}

		#endregion Constructors

		#region Properties

		protected override IWall _wall
		{
			// This is evaluated on every access, so after a scenario switch the filter follows the
			// new scenario's anchor wall.
			get { return _scenarioManager.CurrentScenario.AnchorWall; }
		}

		#endregion Properties
	}
}
