/*
 * Holds one EPD scenario's settings: calculation types, head and anchor wall EPD parameters, flags
 * for comparison, retention and printing, and a list of errors. IsCompared depends on Errors, and
 * AnchorWallParameters chooses which parameter object the anchor wall uses.
 */
using System.Collections.Generic;
using Common.Enums;

namespace Business.Durability.EPD
{
	public class EPDScenario : IEPDScenario
	{
		public IEPDScenario CopyFrom()
		{
			// The copy reads IsCompared through its getter, so a source with errors yields a copy
			// stored as not compared. Errors starts empty.
			return new EPDScenario()
			{
				CalculationType = CalculationType,
				RetainedCalculationType = RetainedCalculationType,
				HeadWallParameters = HeadWallParameters.CopyFrom(),
				RealAnchorWallParameters = RealAnchorWallParameters.CopyFrom(),
				Number = Number,
				IsCompared = IsCompared,
				IsRetained = IsRetained,
				IsPrinted = IsPrinted,
				AreWallParametersCommon = AreWallParametersCommon
			};
		}

		private bool _isCompared = false;
		public bool IsCompared
		{
			get
			{
				// Any error forces false whatever was stored; once Errors is emptied, the stored
				// value shows again.
				if (Errors.Count > 0) { return false; }
				return _isCompared;
			}
			set { _isCompared = value; }
		}
		public bool IsRetained { get; set; }
		public bool IsPrinted { get; set; }
		public EPDCalculationType CalculationType { get; set; }
		public EPDCalculationType RetainedCalculationType { get; set; }
		public bool AreWallParametersCommon { get; set; }

		public IEPDWallParameters AnchorWallParameters(Interface.IDurabilityScenario scenario)
		{
			// With AreWallParametersCommon set, the anchor wall gets the head wall's own parameter
			// object, so changes made through either one affect both.
			if (!AreWallParametersCommon) { return RealAnchorWallParameters; }
			return HeadWallParameters;
		}
		public int Number { get; set; }

		public IEPDWallParameters HeadWallParameters { get; set; } = new EPDWallParameters();
		public IEPDWallParameters RealAnchorWallParameters { get; set; } = new EPDWallParameters();

		public List<string> Errors { get; set; } = new List<string>();
	}
}
