/*
 * Declares the members common to a synthesis result line for one wall: read-only texts for the
 * sheet pile and quantities, a numeric result and its classification.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    /// <summary>
    /// Describes a result line in it's common properties
    /// </summary>
    public interface ISynthesisWallLine : IHandleDataViewModel<IDurabilityScenario>
    {
        string SheetPile { get; }
        string SteelGrade { get; }
        string LSSP { get; }
        string WallLength { get; }
        /// <summary>
        /// Steel weight is exposed twice: as a UnitsNet Mass and as the SteelWeight text.
        /// </summary>
        Mass MassSteelWeight { get; }
        string SteelWeight { get; }
        string Sf { get; }
        string Uf { get; }
        double Res { get; }

        /// <summary>
        /// Result and IsValid are both get-only. The contract does not state how one relates to the
        /// other.
        /// </summary>
        ResultsComputationType Result { get; }
        bool IsValid { get; }
    }
}
