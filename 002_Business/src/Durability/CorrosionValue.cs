/*
 * One corrosion entry at level Z, with front and back table lines, total and rate values,
 * protection values, CIR values, and computed front and back corrosion. IsCorrosionNull is true
 * only when the two computed values add up to exactly 0.
 */
namespace Business.Durability {
    using Business.Durability.Interface;
    using Business.Interfaces;

    /// <summary>   Corrosion value.  </summary>
    public class CorrosionValue : ICorrosionValue {
        /// <inheritdoc/>
        public ICorrosionTableLine CorrosionFrontType { get; set; } = new CorrosionTableLine();

        /// <inheritdoc/>
        public ICorrosionTableLine CorrosionBackType { get; set; } = new CorrosionTableLine();

        /// <summary>   Default constructor.    </summary>
        public CorrosionValue() {
        }

        /// <inheritdoc/>
        public ICorrosionValue CopyFrom() {
            // The two table lines are interface references, so the copy points at the same line
            // objects as the original. The computed values are not assigned, so they start at 0 in
            // the copy and its IsCorrosionNull is true.
            return new CorrosionValue {
                Z = Z,
                Number = Number,
                CorrosionFrontType = CorrosionFrontType,
                CorrosionFrontTotal = CorrosionFrontTotal,
                CorrosionFrontRates = CorrosionFrontRates,
                CorrosionBackType = CorrosionBackType,
                CorrosionBackTotal = CorrosionBackTotal,
                CorrosionBackRates = CorrosionBackRates,
                ProtectionFront = ProtectionFront,
                ProtectionBack = ProtectionBack,
                CIRBack = CIRBack,
                CIRFront = CIRFront
            };
        }

        /// <inheritdoc/>
        public double Z { get; set; }

        /// <inheritdoc/>
        public int Number { get; set; }

        /// <inheritdoc/>
        public double CorrosionFrontRates { get; set; }

        /// <inheritdoc/>
        public double CorrosionFrontTotal { get; set; }

        /// <inheritdoc/>
        public double CorrosionBackRates { get; set; }

        /// <inheritdoc/>
        public double CorrosionBackTotal { get; set; }

        /// <inheritdoc/>
        public int ProtectionFront { get; set; }

        /// <inheritdoc/>
        public int ProtectionBack { get; set; }

        /// <inheritdoc/>
        public double ComputedCorrosionBack { get; set; }

        /// <inheritdoc/>
        public double ComputedCorrosionFront { get; set; }

        /// <inheritdoc/>
        public double CIRBack { get; set; }

        /// <inheritdoc/>
        public double CIRFront { get; set; }

        /// <inheritdoc/>
        public bool IsCorrosionNull => (ComputedCorrosionFront + ComputedCorrosionBack) == 0;
    }
}
