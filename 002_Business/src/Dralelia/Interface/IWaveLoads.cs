namespace Business.Dralelia.Interface {
    public interface IWaveLoads {
        /// <summary>
        /// Returns an independent copy of the wave settings.
        /// </summary>
        IWaveLoads CopyFrom();

        // effet de vague
        bool IsActive { get; set; }
        // Profondeur fond de mer (comptée positivement vers le haut)
        double ZSeaBed { get; set; }
        // Période vague de calcul pour diag 2
        double T { get; set; }
        // Hauteur vague de calcul pour diag 1
        double H { get; set; }

        /// <summary>
        /// Angle used with the wave in the calculation.
        /// </summary>
        double Theta { get; set; }
    }
}
