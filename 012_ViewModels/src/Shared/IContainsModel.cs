/*
 * Exposes a read-only Model of type T from a view model.
 */
namespace ViewModels.Shared {
  public interface IContainsModel<T> {
    
T Model { get; }
}
}
