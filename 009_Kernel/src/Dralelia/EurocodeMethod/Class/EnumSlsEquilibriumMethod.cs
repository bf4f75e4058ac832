/*
 * Lists the two ways an SLS equilibrium can be solved: by balancing moments or by balancing
 * horizontal forces.
 */
namespace Kernel.Dralelia.EurocodeMethod.Class
{
    public enum EnumSlsEquilibriumMethod
    {
        ByMomentEquilibrium,
        ByHorizontalForceEquilibrium
    }
}
