/*
 * Collects the synthesis lines of one EPD result with its IdType, scenario number and display
 * brush. CopyFrom makes a new list holding the same line objects and leaves Color unset.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Business.Durability.EPD
{
	public class EPDResultSynthesis : IEPDResultSynthesis
	{
		public IEPDResultSynthesis CopyFrom()
		{
			EPDResultSynthesis res = new EPDResultSynthesis();
			Lines.ForEach(x => res.Lines.Add(x));
			res.IdType = IdType;
			res.ScenarioNumber = ScenarioNumber;
			return res;
		}

		public List<IEPDLineSynthesis> Lines { get; set; } = new List<IEPDLineSynthesis>();
		public int IdType { get; set; }
		public int ScenarioNumber { get; set; }
		public Brush Color { get; set; }
	}
}
