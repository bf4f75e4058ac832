/*
 * A gamma standard with an identifier, a set of names and gamma factors, which can copy itself.
 */
namespace Business.Durability {
    using System.Collections.Generic;
    using Business.Durability.Interface;

    /// <summary>   Gamma standard object.  </summary>
    public class GammaStandard : IGammaStandard {
        /// <inheritdoc/>
        public IGammaStandard CopyFrom() {
            // GammaFactor is copied through its CopyFrom and throws if it is null. Names is an
            // assignment of the dictionary reference, so the copy and the original share one
            // dictionary.
            return new GammaStandard() {
                GammaFactor = GammaFactor.CopyFrom(),
                Id = Id,
                Names = Names
            };
        }

        /// <inheritdoc/>
        public int Id { get; set; }

        /// <inheritdoc/>
        public IDictionary<string, string> Names { get; set; } = new Dictionary<string, string>();

        /// <inheritdoc/>
        public IGammaFactors GammaFactor { get; set; } = new GammaFactors();
    }
}
