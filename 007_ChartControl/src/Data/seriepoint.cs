using System;
using System.Windows;

namespace ChartControl.Data
{
    /// <summary>
    /// A SeriePoint is composed by the Data value and his graph position. It could also contain an optional description.
    /// </summary>
    public class SeriePoint
    {
        #region Ctor

        /// <summary>
        /// Position is in canvas coordinates. DataValue holds X from the range data and Y from the
        /// domain data.
        /// </summary>
        public SeriePoint(ITracableElement serie, Point dataValue, Point position, String description, bool displayed)
        {
            Serie = serie;
            DataValue = dataValue;
            Position = position;
            Displayed = displayed;
            Description = description;
        }

        public SeriePoint(ITracableElement serie, Point dataValue, Point position, String description) : this(serie, dataValue, position, description, true)
        {
        }

        /// <summary>
        /// Description defaults to an empty string and Displayed to true.
        /// </summary>
        public SeriePoint(ITracableElement serie, Point dataValue, Point position) : this(serie, dataValue, position, "", true)
        {
        }

        /// <summary>
        /// Point is a struct, so the position and value are copied. Serie is the same shared
        /// reference.
        /// </summary>
        public SeriePoint(SeriePoint seriePoint)
        {
            Serie = seriePoint.Serie;
            DataValue = seriePoint.DataValue;
            Position = seriePoint.Position;
            Description = seriePoint.Description;
            Displayed = seriePoint.Displayed;
        }
        #endregion Ctor

        #region Properties

        /// <summary>
        /// This is the Graphic position of the point
        /// </summary>
        public Point Position { get; set; }

        /// <summary>
        /// This is the real point data
        /// </summary>
        public Point DataValue { get; set; }

        /// <summary>
        /// An optional description
        /// </summary>
        public String Description { get; set; }

        public Boolean Displayed { get; set; }

        public ITracableElement Serie { get; set; }

        #endregion Properties
    }
}
