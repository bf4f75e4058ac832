/*
 * A plain record of one buckling length band between ZTop and ZBottom, identified by Number, that
 * can copy itself.
 */
namespace Business.Durability {
    using Business.Durability.Interface;
    using Business.Interfaces;

    /// <summary>   Buckling length line. </summary>
    public class BucklingLengthLine : IBucklingLengthLine {
        /// <inheritdoc/>
        public IBucklingLengthLine CopyFrom() {
            // All four fields are numbers held by value, so the copy shares nothing with the
            // original.
            return new BucklingLengthLine {
                ZTop = ZTop,
                ZBottom = ZBottom,
                BucklingLength = BucklingLength,
                Number = Number
            };
        }

        /// <inheritdoc/>
        public double ZTop { get; set; }

        /// <inheritdoc/>
        public double ZBottom { get; set; }

        /// <inheritdoc/>
        public double BucklingLength { get; set; }

        /// <inheritdoc/>
        public int Number { get; set; }
    }
}
