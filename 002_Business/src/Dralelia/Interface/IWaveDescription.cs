using System;
using System.Collections.Generic;

namespace Business.Dralelia.Interface {
    public interface IWaveDescription {
        /// <summary>
        /// Returns an independent copy of the wave input and results.
        /// </summary>
        IWaveDescription CopyFrom();

        // Sea Bed's depth
        Double D { get; set; }
        // Sea Bed's slope length
        Double L { get; set; }
        // Wave height
        Double Hs { get; set; }
        Double Delta0 { get; set; }
        Double Alpha { get; set; }

        /// <summary>
        /// Tells whether the pressures and levels below match the current input; it is settable, so
        /// the holder has to keep it in step.
        /// </summary>
        bool ValidResults { get; set; }

        /// <summary>
        /// Fills the pressures, their levels and the incoming and outgoing load lists from the
        /// input above.
        /// </summary>
        void CalculateWaveLoadDiagrams();

        /// <summary>
        /// Clone of the orignal Wave load containing: the values of the front wall to the back wall <br/>
        /// This instance is allowed to be copied.
        /// </summary>
        List<Dralelia.Interface.IDistributedLoads> OutgoingWaveLoads { get; set; }
        /// <summary>
        /// Clone of the orignal Wave load containing: the values of the back wall to the front wall <br/>
        /// This instance is allowed to be copied.
        /// </summary>
        List<Dralelia.Interface.IDistributedLoads> IncomingWaveLoads { get; set; }

        /// <summary>
        /// First Load value
        /// </summary>
        double P1 { get; set; }
        /// <summary>
        /// Second Load value
        /// </summary>
        double P2 { get; set; }
        /// <summary>
        /// Third Load value
        /// </summary>
        double P3 { get; set; }

        /// <summary>
        /// Elevation where pressure front equals zero
        /// </summary>
        double FrontNullPresureLevel { get; set; }
        /// <summary>
        /// Elevation where pressure back equals zero
        /// </summary>
        double BackNullPresureLevel { get; set; }

        /// <summary>
        /// Level where the first pressure is located
        /// </summary>
        double P1Level { get; set; }
        /// <summary>
        /// Level where the second pressure is located
        /// </summary>
        double P2Level { get; set; }
        /// <summary>
        /// Level where the third pressure is located
        /// </summary>
        double P3Level { get; set; }
    }
}
