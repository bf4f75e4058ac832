namespace Business.Dralelia.Interface
{
    /// <summary>
    /// Summary of one wall across all its cases.
    /// </summary>
    public interface IDraleliaWallResultSynthesis
    {
        /// <summary>
        /// Returns a copy of this summary.
        /// </summary>
        IDraleliaWallResultSynthesis CopyFrom();

        /// <summary>
        /// Lowest value of LSSP (all cases)
        /// </summary>
        double LSSPMin { get; set; }

        /// <summary>
        /// LSSPMin after rounding.
        /// </summary>
        double RoundedLSSPMin { get; }

        /// <summary>
        /// Greatest value of Mass (all cases)
        /// </summary>
        double Mass { get; set; }

        /// <summary>
        /// Max of every draft
        /// </summary>
        double FAnchorMax { get; set; }

        /// <summary>
        /// Maximum moment, shear and axial force over all cases.
        /// </summary>
        double MMax { get; set; }

        double VMax { get; set; }

        double NMax { get; set; }

        /// <summary>
        /// Overall verdicts of the vertical and Kranz checks.
        /// </summary>
        bool IsVertOk { get; set; }

        bool IsKranzOk { get; set; }
        
        /// <summary>
        /// True when the wall has an error.
        /// </summary>
        bool HasError { get; set; }
    }
}
