using System.Collections.Generic;
using System.Collections.ObjectModel;
using Business.Interfaces;
using MonitoredUndo;
using ViewModels.ViewModels.Durability.SheetPile;

namespace ViewModels.Shared {
  /// <summary>
  /// View models and models both carry a number, so items can be matched by number.
  /// </summary>
  public interface IHandleListViewModel<TViewModel, TModel, TScenario> : IHandleDataViewModel<TScenario> where TViewModel : class, IHandleDataViewModel<TScenario>, IHasNumber where TModel : class, IHasNumber where TScenario : class, Business.Shared.IScenario {
    /// <summary>
    /// Add a new line.
    /// </summary>
    System.Windows.Input.ICommand AddLineCommand { get; }

    /// <summary>
    /// Delete a line.
    /// </summary>
    System.Windows.Input.ICommand RemoveLineCommand { get; }

    /// <summary>
    /// Add a new itemlist to the list.
    /// </summary>
    /// <param name="model">Model type to create a new item</param>
    /// <param name="replace">If true, replace the last item</param>
    void AddNewItem(TModel model, bool replace);

    /// <summary>
    /// Tells whether ItemList holds any item.
    /// </summary>
    bool IsAny { get; }

    /// <summary>
    /// List of itemlist concerned
    /// </summary>
    ObservableCollection<TViewModel> ItemList { get; set; }
  }
}
