/*
 * Wraps one synthesis line for a comparison table: its code, unit and per-language descriptions
 * come straight from the line given at construction. Totals starts as an empty list and is
 * replaced only through its setter. Update re-raises the code, unit and totals.
 */
using System.Collections.Generic;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using Common.Configuration;

namespace ViewModels.ViewModels.Durability.EPD
{
	public class TableComparisonLineViewModel : HandleConversionViewModel<IDurabilityScenario>, ITableComparisonLineViewModel
	{
		#region Ctor

		public TableComparisonLineViewModel(IMessenger messenger, IEPDLineSynthesis lineSynthesis) : base(messenger)
		{
            Totals = new List<Pair<string, string>>();
			_lineSynthesis = lineSynthesis;
		}
		#endregion

		#region Properties
        public List<Pair<string, string>> Totals { get; set; }
		private IEPDLineSynthesis _lineSynthesis;

		/// <summary>
		/// Shows the line's Code under the name Parameter.
		/// </summary>
		public string Parameter
		{
			get
			{
                return _lineSynthesis.Code;
			}
		}

        public string Unit
        {
            get
            {
                return _lineSynthesis.Unit;
            }
        }

        public bool ShowTransport { get; set; }
		
		public IDictionary<string, string> Descriptions
		{
			get
			{
                return _lineSynthesis.Descriptions;
			}
		}

		/// <summary>
		/// Looked up by full language name on every read; a null dictionary or a missing language
		/// both give an empty string.
		/// </summary>
		public string SelectedDescription
		{
			get
			{
                if (Descriptions == null)
                    return "";

                if (Descriptions.TryGetValue(ConfigurationHandler.GetFullLanguage(), out string result))
                    return result;
                return string.Empty;
			}
		}

		#endregion

		#region Methods

		public override void ResetValues()
		{
			;
		}

		public override void SyncWithModel()
		{
			;
		}

		/// <summary>
		/// SelectedDescription and ShowTransport are not raised here.
		/// </summary>
		public override void Update()
		{
			RaisePropertyChanged("Parameter");
			RaisePropertyChanged("Unit");
			RaisePropertyChanged("Totals");
		}
		#endregion
	}
}
