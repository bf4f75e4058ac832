namespace Business.Durability {
    using System.Collections.Generic;
    using Business.Durability.Interface;
    using Common.Utils;

    /// <summary>   Corrosion table line.   </summary>
    public class CorrosionTableLine : ICorrosionTableLine {
        /// <inheritdoc/>
        public string Surroundings { get; set; }

        /// <inheritdoc/>
        public ICorrosionTableLine CopyFrom() {
            // Values keeps the same list instance as the source.
            return new CorrosionTableLine() {
                Surroundings = Surroundings,
                Values = Values
            };
        }

        /// <summary>   Gets or sets the values of the line.  </summary>
        ///
        /// <value> The values. </value>
        public List<Pair<int, double>> Values { get; set; } = new List<Pair<int, double>>();
    }
}
