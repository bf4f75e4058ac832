/*
 * Extends the general wall case with an SLS result, kept separate from the WallResult it inherits.
 */
using Business.Dralelia.Interface;
using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.EurocodeMethod
{
    public interface IEurocodeMethodWallCase : IAbstractWallCase
    {
        IDraleliaCaseResult SlsWallResult { get; }
    }
}
