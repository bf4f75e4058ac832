/*
 * Scenario window contract over IDurabilityScenario, generic in a parent main module view model
 * type T. It adds a description, a validate command and a flag marking a new scenario.
 */
using System.Windows.Input;
using Business.Durability.Interface;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;
using UnitsNet.Units;

namespace ViewModels.ViewModels.Shared
{
    public interface IScenarioViewModel<T> : IHandleWindow, ISharedViewModel, IHandleDataViewModel<IDurabilityScenario>
        where T : IParentMainModuleViewModel
    {
        string Description { get; set; }
        ICommand ValidateCommand { get; }
        bool IsNewScenario { get; set; }
    }
}
