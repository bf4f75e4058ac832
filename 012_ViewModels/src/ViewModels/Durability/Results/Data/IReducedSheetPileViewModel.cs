/*
 * Declares the sheet pile view model used in durability results. It extends ISheetPileViewModel
 * with corrosion state and a set of underscore-named values, several of them UnitsNet Pressure
 * quantities.
 */
using UnitsNet;
using ViewModels.ViewModels.Durability.Shared;

namespace ViewModels.ViewModels.Durability.Results.Data
{
    public interface IReducedSheetPileViewModel : ISheetPileViewModel
    {
        bool IsCorroded { get; }
        /// <summary>
        /// These underscore names are public interface members, not private fields. In this first
        /// group, _epsilonRed is the only one with a setter.
        /// </summary>
        double _epsilon { get; }
        double _epsilonRed { get;  set; }
        int _class { get; }
        int _classIni { get; }

        bool ShowReducedProperties { get; }
        bool ShowIniClass3 { get; }
        bool ShowRedClass3 { get; }
        bool IsCalculationMethodEC3 { get; }

        /// <summary>
        /// These values are UnitsNet Pressure quantities, so each one carries its unit rather than
        /// being a bare double.
        /// </summary>
        Pressure _fyred { get; set; }
        Pressure _fyClass3 { get; set; }
        Pressure _fyRedAnchor { get; set; }
        double _epsilonClass3 { get; set; }
        double _bTfEpsilonClass3 { get; set; }
        int _classClass3 { get; set; }
        Pressure _fyIniClass3 { get; set; }
        double _epsilonIniClass3 { get; set; }
        double _bTfEpsilonIniClass3 { get; set; }
        int _classIniClass3 { get; set; }
    }
}
