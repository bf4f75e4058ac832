/*
 * Declares the project tab's contract over an IDraleliaScenario. Factor approach and elevation
 * definition each come as a list, a settable index into it and a read-only string for the current
 * choice. Project type, calculation method and the text fields are settable.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Project
{
    /// <summary>
    /// View-model contract for the project tab, bound to an IDraleliaScenario through
    /// IHandleDataViewModel.
    /// </summary>
    public interface IDraleliaProjectTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        List<DraleliaFactorsApproachType> FactorsApproach { get; }
        /// <summary>
        /// Index into FactorsApproach; SelectedFactorsApproach has no setter, so within this
        /// contract the choice changes only through this index.
        /// </summary>
        int FactorsApproachSelectedIndex { get; set; }
        string SelectedFactorsApproach { get; }
        List<ElevationDefinitionType> ElevationDefinitions { get; }
        int ElevationDefinitionSelectedIndex { get; set; }
        string SelectedElevationDefinition { get; }
        string CalculationStep { get; set; }
        bool IsSeismicCalculation { get; set; }
        string DistanceBetweenWalls { get; set; }
        DraleliaProjectType ProjectType { get; set; }
        string ProjectTypeImage { get; }
        string ProjectTypeName { get; }
        DraleliaCalculationMethod CalculationMethod { get; set; }
        string Description { get; set; }
    }
}
