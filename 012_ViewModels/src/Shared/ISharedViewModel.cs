/*
 * Lets a shared view model register itself with a RegisterToken.
 */
using Common.Enums;

namespace ViewModels.Shared {
  public interface ISharedViewModel {
    void Register(RegisterToken token);
  }
}
