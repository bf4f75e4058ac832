using System.Collections.Generic;
using Business.Dralelia.Interface;
using Common.Calculation;
using Common.Enums;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading.Class
{
    /// <summary>
    /// Wave service.
    /// </summary>
    public class WaveService : IWaveService
    {
        #region fields

        /// <summary>
        /// Waves description.
        /// </summary>
        private IWaveDescription _waveDescription;

        #endregion

        #region properties

        /// <summary>
        /// Outgoing wave loads.
        /// </summary>
        public List<IDistributedLoads> OutgoingWaveLoads { get; private set; }

        /// <summary>
        /// Incoming wave loads.
        /// </summary>
        public List<IDistributedLoads> IncomingWaveLoads { get; private set; }

        /// <summary>
        /// Gets the wave load at this level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="side">The side.</param>
        /// <returns>The wave load at this level.</returns>
        public double GetWaveLoadAtThisLevel(double level, SideType side)
        {
            // The external or right face uses incoming wave loads, the internal or left face uses
            // outgoing ones, and any other side gets 0.
            switch (side)
            {
                case SideType.FrontSide: return GetWaveLoadPressure(level, IncomingWaveLoads);

                case SideType.BackSide: return GetWaveLoadPressure(level, OutgoingWaveLoads);
            }

            return 0;
        }

        #region private

        /// <summary>
        /// Gets the wave load pressure given a pressure diagram.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="pressureDiagram">The pressure diagram.</param>
        /// <returns>The wave load pressure.</returns>
        private double GetWaveLoadPressure(double level, List<IDistributedLoads> pressureDiagram)
        {
            double loadValue = 0;

            // The diagram is expected to be ordered from top to bottom, with item 0 highest and
            // the last item's Z2 lowest; levels outside this range get 0. An empty diagram would
            // throw here.
            if (level > pressureDiagram[0].Z || level < pressureDiagram[pressureDiagram.Count - 1].Z2)
            {
                return 0;
            }

            for (int i = 0; i < pressureDiagram.Count; i++)
            {
                // The first segment whose bottom Z2 is at or below the level is used, so at a
                // shared boundary the upper segment takes precedence.
                if (level >= pressureDiagram[i].Z2)
                {
                    loadValue = CalculationTools.GetInterpolatedValue(level, pressureDiagram[i].Z, pressureDiagram[i].Q1, pressureDiagram[i].Z2, pressureDiagram[i].Q2);

                    break;
                }
            }
            return loadValue;

        }
        #endregion

        #endregion

        #region constructor

        public WaveService(IWaveDescription waveDescription)
        {
            _waveDescription = waveDescription;

            // These lists are shared with the wave description, so any in-place changes made
            // elsewhere also show up here.
            OutgoingWaveLoads = waveDescription.OutgoingWaveLoads;
            IncomingWaveLoads = waveDescription.IncomingWaveLoads;
        }

        #endregion
    }
}
