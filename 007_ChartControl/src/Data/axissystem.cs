namespace ChartControl.Data
{
    /// <summary>
    /// Pairs the X axis (AxisRange) and the Y axis (AxisDomain) used to map data to the canvas.
    /// Null axes are not rejected.
    /// </summary>
    public class AxisSystem : IAxisSystem
    {
        /// <summary>
        /// Return the Axis instance corresponding to the X axis
        /// </summary>
        public Axis AxisRange { get;}

        /// <summary>
        /// Return the Axis instance corresponding to the Y axis
        /// </summary>
        public Axis AxisDomain { get;}

        public AxisSystem(Axis axisRange, Axis axisDomain)
        {
            AxisRange = axisRange;
            AxisDomain = axisDomain;
        }
    }
}
