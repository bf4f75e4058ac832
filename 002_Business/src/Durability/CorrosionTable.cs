namespace Business.Durability {
    using System.Collections.Generic;
    using Business.Durability.Interface;
    using Common.Utils;

    /// <summary>   Corrosion table. </summary>
    public class CorrosionTable : ICorrosionTable {
        /// <inheritdoc/>
        public string Name { get; set; }

        /// <inheritdoc/>
        public ICorrosionTable CopyFrom() {
            // Years and Lines keep the same list instances as the source, so changing one table's
            // lists also changes the copy's.
            return new CorrosionTable() {
                Name = Name,
                Years = Years,
                Lines = Lines
            };
        }

        /// <summary>   Gets or sets the lines.    </summary>
        ///
        /// <value> The lines.  </value>
        public List<ICorrosionTableLine> Lines { get; set; } = new List<ICorrosionTableLine>();

        /// <summary>   Gets or sets the years of the table.    </summary>
        ///
        /// <value> The years.  </value>
        public List<int> Years { get; set; } = new List<int>();
    }
}
