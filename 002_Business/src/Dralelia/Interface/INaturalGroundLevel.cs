/*
 * Ground-level description with a type, the values Z0, Z1, A, B, Beta and DeltaA, and read-only
 * Use flags for Z1, A, B and Beta.
 */
using Common.Enums;

namespace Business.Dralelia.Interface
{
    public interface INaturalGroundLevel
    {
        INaturalGroundLevel CopyFrom();

        NGLType Type { get; set; }

        double Z0 { get; set; }

        double Z1 { get; set; }

        double A { get; set; }

        double B { get; set; }

        double Beta { get; set; }

        double DeltaA { get; set; }

        bool UseZ1 { get; }

        bool UseA { get; }

        bool UseB { get; }

        bool UseBeta { get; }
    }
}
