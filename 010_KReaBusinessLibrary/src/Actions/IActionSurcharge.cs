using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Interface pour les actions appliquant une surcharge sur le terrain
    /// </summary>
    public interface IActionSurcharge
    {
        /// <summary>
        /// Level at which the surcharge is applied.
        /// </summary>
        Data NiveauApplication { get; set; }

        /// <summary>
        /// Peut représenter une force en kN/m²
        /// </summary>
        Data ValeurSurcharge { get; set; }

        /// <summary>
        /// Side of the wall that takes the surcharge.
        /// </summary>
        KReaAction.EnumCoteParoi CoteApplication { get; set; }
    }
}
