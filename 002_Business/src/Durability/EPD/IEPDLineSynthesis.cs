/*
 * Read-only EPD line identity and units, plus three IEPDLine objects: HeadWallLine, AnchorWallLine
 * and SumWallLine.
 */
using System.Collections.Generic;

namespace Business.Durability.EPD
{
    public interface IEPDLineSynthesis
    {
        int Id { get; }

        string Code { get; }

        string Unit { get; }

        string ImperialUnit { get; }

        int IdType { get; }

        IDictionary<string, string> Descriptions { get; }

        IEPDLine HeadWallLine { get; }

        IEPDLine AnchorWallLine { get; }

        IEPDLine SumWallLine { get; }
    }
}
