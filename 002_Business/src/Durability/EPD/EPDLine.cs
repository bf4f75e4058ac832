/*
 * Holds one EPD line: numeric columns A1_A3, A4, C1 to C4 and D with totals and a scrap value,
 * plus its descriptions, units with a conversion factor, and identifiers.
 */
using System.Collections.Generic;

namespace Business.Durability.EPD
{
	public class EPDLine : IEPDLine
	{
		/// <summary>
		/// Every value is copied, but Descriptions is assigned, so the copy and the source share
		/// one dictionary.
		/// </summary>
		public IEPDLine CopyFrom()
		{ return new EPDLine()
			{ Descriptions = Descriptions, A1_A3 = A1_A3, C1 = C1, C2 = C2 , C3 = C3 , C4 = C4, D = D, ValueOfScrap = ValueOfScrap,
				A4 = A4, Total = Total, TotalPerUse = TotalPerUse,
				Unit = Unit, ImperialUnit = ImperialUnit, ConversionFactor = ConversionFactor, Id = Id, IdType = IdType, Code = Code };
		}

		// (Parent)
		public IDictionary<string, string> Descriptions { get; set; } = new Dictionary<string, string>();
		public double A1_A3 { get; set; }
		public double C1 { get; set; }
		public double C2 { get; set; }
		public double C3 { get; set; }
		public double C4 { get; set; }
		public double D { get; set; }
		public double Total { get; set; }
		public double TotalPerUse { get; set; }
		public double ValueOfScrap { get; set; }

		// Variables depending on the line
		public double A4 { get; set; }
		public string Unit { get; set; }
		public string ImperialUnit { get; set; }
		public double ConversionFactor { get; set; }		public int Id { get; set; }
		public int IdType { get; set; }
		public string Code { get; set; }
	}
}
