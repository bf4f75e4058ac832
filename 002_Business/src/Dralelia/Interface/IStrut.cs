using System;

namespace Business.Dralelia.Interface {
    /// <summary>
    /// Supporting system that could be defined at the head of the sheetpile
    /// </summary>
    public interface IStrut {
        /// <summary>
        /// Returns an independent copy, so the strut of one wall can be edited without touching
        /// another.
        /// </summary>
        IStrut CopyFrom();

        /// <summary>
        /// Elevation of the strut
        /// </summary>
        Double Z { get; set; }
        /// <summary>
        /// Angle of the strut
        /// </summary>
        Double Alpha { get; set; }
    }
}
