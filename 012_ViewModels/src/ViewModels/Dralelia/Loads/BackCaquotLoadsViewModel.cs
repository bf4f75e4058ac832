/*
 * Gives the Caquot loads view model its back-side variant. Each override points the shared base
 * logic at the wall's back side: loads and natural ground level come from BackSideProperties, the
 * side label is the localized "Back" text, and the side type is SideType.BackSide.
 */
using System.CodeDom;
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common;
using GalaSoft.MvvmLight.Messaging;
using Common.Language;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Loads
{
	public class BackCaquotLoadsViewModel : CaquotLoadsViewModel, IBackCaquotLoadsViewModel
	{
		public BackCaquotLoadsViewModel() : base()
		{

		}

		/// <summary>
		/// Unity resolves through this constructor; the parameterless constructor passes no
		/// messenger to the base.
		/// </summary>
		[InjectionConstructor]
		public BackCaquotLoadsViewModel(IMessenger messenger) : base(messenger)
		{

		}
		#region Getters/Setters
		protected override ICaquotSoilLoads _caquotLoads
		{
			get { return _wall.BackSideProperties.CaquotLoads; }
		}

		public override string Location
		{
			get { return LanguageProvider.Get("Back"); }
		}

		protected override INaturalGroundLevel _groundlevel
		{
			get { return _wall.BackSideProperties.Soil.GroundLevel; }
		}

		protected override SideType SideType
		{
			get { return SideType.BackSide; }
		}

		#endregion
	}
}
