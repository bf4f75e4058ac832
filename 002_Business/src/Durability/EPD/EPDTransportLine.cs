/*
 * A plain data row: an Id, an IdEpd, a numeric Value and a Languages dictionary of strings.
 */
using System.Collections.Generic;

namespace Business.Durability.EPD
{
	public class EPDTransportLine : IEPDTransportLine
	{
		public int Id { get; set; }
		public int IdEpd { get; set; }
		public double Value { get; set; }
		public IDictionary<string, string> Languages { get; set; }
	}
}
