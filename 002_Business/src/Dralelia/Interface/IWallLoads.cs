using System;

namespace Business.Dralelia.Interface {
    /// <summary>
    /// This instance is allowed to be copied.
    /// </summary>
    public interface IWallLoads : IDraleliaLoads , Interfaces.IHasNumber {
        /// <summary>
        /// Angle at which this wall load is applied.
        /// </summary>
        Double Alpha { get; set; }
    }
}
