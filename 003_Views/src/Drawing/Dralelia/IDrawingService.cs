/*
 * Contract for a service that draws the full cut, or its left or right part for a combination
 * type, with the right part also taking an anchor result level. It also exposes the X and Z
 * bounds, the soil layers on both sides of the head and anchor walls, margins per wall display
 * type, the unit system and the drawable objects.
 */
using Common.Enums;

namespace Views.Drawing.Dralelia
{
    using System.Collections.Generic;

    public interface IDrawingService
    {
        void DrawFullDrawingCut();

        void DrawLeftPartDrawingCut(CombinationType combinationType);
        void DrawRightPartDrawingCut(double anchorResultLevel, CombinationType combinationType);

        double ZMin { get; }

        double ZMax { get;}
        double XMin { get;}
        double XMax { get;}
        List<DrawingSoilLayer> HeadWallBackSoilLayers { get; }
        List<DrawingSoilLayer> HeadWallFrontSoilLayers { get; }
        List<DrawingSoilLayer> AnchorWallFrontSoilLayers { get; }
        List<DrawingSoilLayer> AnchorWallBackSoilLayers { get; }
        double MarginTop(WallDisplayType type);
        double MarginBottom(WallDisplayType type,CombinationType combinationType);

        UnitSystem UnitSystem { get; }

        IEnumerable<IDrawingObject> GetDrawingObjects();
    }
}
