/*
 * Shows the end-of-life split of a wall result (reuse, recycle, landfill) and the expected number
 * of uses as text. Every getter falls back to a zero text when no result is attached, and landfill
 * shows empty text for NaN. Replacing WallResult raises nothing, so Update must be called for
 * bindings to re-read.
 */
using System;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{    
	public class EPDWallResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDWallResultViewModel
	{
		/// <summary>
		/// This constructor passes a null messenger and 0 to the base and leaves WallResult null,
		/// so every getter shows its fallback.
		/// </summary>
		public EPDWallResultViewModel() : base(null, 0)
		{
		}

		[InjectionConstructor]
		public EPDWallResultViewModel(IMessenger messenger, IEPDWallResult wallResult) : base(messenger)
		{
			WallResult = wallResult;
		}

		public IEPDWallResult WallResult { get; set; }

		public string Reuse
		{
			get
            {
                if (WallResult == null)
                {
                    return "0.00";
                }
				// F2 gives two fixed decimals; for example, 0.456 shows as "0.46".
				return WallResult.Reuse.ToString("F2");
            }
		}

		public string Recycle
		{
			get
			{
                if (WallResult == null)
                {
                    return "0.00";
                }
				return WallResult.Recycle.ToString("F2");
            }
		}
		
		public string LandFill
		{
			get
			{
                if (WallResult == null)
                {
                    return "0.00";
                }
                // A NaN landfill value shows as an empty cell rather than "NaN".
                if (Double.IsNaN(WallResult.LandFill))
                {
                    return "";
                }
                return WallResult.LandFill.ToString("F2");
            }
		}

        public string TimesSSpUsed
        {
            get
            {
                if (WallResult == null)
                {
                    // Plain "0" when there is no result, not passed through FromInt like the real
                    // count.
                    return 0.ToString();
                }
                return WallResult.ExpectedTimesSSPAreUsed.FromInt();
            }
        }

		public override void ResetValues()
		{
			;
		}

		public override void SyncWithModel()
		{
			;
		}

		public override void Update()
		{
			RaisePropertyChanged("Reuse");
			RaisePropertyChanged("Recycle");
			RaisePropertyChanged("LandFill");
			RaisePropertyChanged("TimesSSpUsed");
		}
	}
}
