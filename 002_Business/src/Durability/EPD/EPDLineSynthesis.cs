/*
 * Groups the head wall, anchor wall and summed lines of one indicator. The descriptive getters
 * read the head wall line first, fall back to the anchor wall line, and give null or 0 when both
 * are null. SumWallLine is never consulted for them.
 */
using System.Collections.Generic;

namespace Business.Durability.EPD
{
	public class EPDLineSynthesis : IEPDLineSynthesis
	{
		/// <summary>
		/// The three lines are fixed here and any of them may be null; the properties have no
		/// setters to change them later.
		/// </summary>
		public EPDLineSynthesis(IEPDLine headWallLine, IEPDLine anchorWallLine, IEPDLine sumWallLine)
		{
			HeadWallLine = headWallLine;
			AnchorWallLine = anchorWallLine;
			SumWallLine = sumWallLine;
		}

		public IDictionary<string, string> Descriptions
		{
			get
			{
				if (HeadWallLine != null) { return HeadWallLine.Descriptions; }
				if (AnchorWallLine != null) { return AnchorWallLine.Descriptions; }
				return null;
			}
		}
		/// <summary>
		/// For example, with no head wall line and an anchor wall line whose unit is kg, Unit
		/// returns kg.
		/// </summary>
		public string Unit
		{
			get
			{
				if (HeadWallLine != null) { return HeadWallLine.Unit; }
				if (AnchorWallLine != null) { return AnchorWallLine.Unit; }
				return null;
			}
		}
		public string ImperialUnit
		{
			get
			{
				if (HeadWallLine != null) { return HeadWallLine.ImperialUnit; }
				if (AnchorWallLine != null) { return AnchorWallLine.ImperialUnit; }
				return null;
			}
		}
		public string Code
		{
			get
			{
				if (HeadWallLine != null) { return HeadWallLine.Code; }
				if (AnchorWallLine != null) { return AnchorWallLine.Code; }
				return null;
			}
		}
		public int Id
		{
			get
			{
				if (HeadWallLine != null) { return HeadWallLine.Id; }
				if (AnchorWallLine != null) { return AnchorWallLine.Id; }
				return 0;
			}
		}
		public int IdType
		{
			get
			{
				if (HeadWallLine != null) { return HeadWallLine.IdType; }
				if (AnchorWallLine != null) { return AnchorWallLine.IdType; }
				return 0;
			}
		}
		public IEPDLine HeadWallLine { get; }
		public IEPDLine AnchorWallLine { get; }
		public IEPDLine SumWallLine { get; }
	}
}
