/*
 * Two anchor calculation methods; EC35 is explicitly 0, so Eccentric is 1.
 */
using System.ComponentModel;

namespace Business.Durability.Anchor
{
    public enum AnchorCalculationMethod
    {
        [Description("CentricAnchor")]
        EC35 = 0,
        [Description("Eccentric")]
        Eccentric
        
    }
}
