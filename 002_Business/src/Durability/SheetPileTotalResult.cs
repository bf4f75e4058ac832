/*
 * Pairs one sheet pile section with a list of steel grade links, each carrying a double result.
 */
using Business.Shared.Interface;
using Common.Utils;
using System.Collections.Generic;

namespace Business.Durability
{
	public class SheetPileTotalResult
	{
		public ISheetSection SheetPile { get; set; }
		public List<Pair<SteelGradeLink, double>> SteelGradeResults { get; set; } = new List<Pair<SteelGradeLink, double>>();
	}
}
