using System;
using System.Collections.Generic;
using Common;

namespace Business.Shared.Interface {
    /// <summary>
    /// Allows to define the Name and the Fy of the different Steel Grade.
    /// </summary>
    public interface ISteelGrade {
        /// <summary>
        /// Returns an independent copy of the grade.
        /// </summary>
        ISteelGrade CopyFrom();
        String Name { get; set; }
        /// <summary>
        /// Order sets the sort position of grades in the lists.
        /// </summary>
        int Order { get; set; }
        /// <summary>
        /// Yield strength of the grade.
        /// </summary>
        Double Fy { get; set; }
        ISteelGradeType Type { get; set; }
        /// <summary>
        /// Ratios used in the corrosion calculation for this grade.
        /// </summary>
        List<double> CorrosionImpedimentRatio { get; set; }
    }
}
