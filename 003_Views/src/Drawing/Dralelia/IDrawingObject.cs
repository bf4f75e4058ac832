
/*
 * Drawable items expose shapes and texts placed at X and Y; the generic variant also exposes a
 * class-typed Item.
 */
namespace Views.Drawing.Dralelia
{
    using System.Collections.Generic;
    
    public interface IDrawingObject
    {
        List<ReactivePath> Shapes { get; }

        List<PositionableTextBlock> Texts { get; }

        double X { get;}

        double Y { get;}
    }

    public interface IDrawingObject<T>:IDrawingObject  where T : class
    {
        T Item { get; }
    }
}
