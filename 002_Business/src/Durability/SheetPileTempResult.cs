/*
 * Collects intermediate sheet pile data: sections keyed by an integer, and steel grades each
 * paired with an integer status that cannot change after construction.
 */
using Business.Shared.Interface;
using Common.Utils;
using System.Collections.Generic;

namespace Business.Durability
{
	public class SheetPileTempResult
	{
		public Dictionary<int, ISheetSection> SheetSections { get; set; } = new Dictionary<int, ISheetSection>();
		public List<SteelGradeLink> SteelGrades { get; set; } = new List<SteelGradeLink>();
	}
	public class SteelGradeLink
	{
		public SteelGradeLink(ISteelGrade grade, int status)
		{
			Grade = grade;
			Status = status;
		}

		public ISteelGrade Grade { get; }
		public int Status { get; }
	}
}
