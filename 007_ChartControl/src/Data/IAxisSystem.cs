namespace ChartControl.Data
{
    /// <summary>
    /// The axes data is mapped through: X through AxisRange and Y through AxisDomain.
    /// </summary>
    public interface IAxisSystem
    {
        /// <summary>
        /// Return the Axis instance corresponding to the X axis
        /// </summary>
        Axis AxisRange { get; }

        /// <summary>
        /// Return the Axis instance corresponding to the Y axis
        /// </summary>
        Axis AxisDomain { get; }
    }
}
