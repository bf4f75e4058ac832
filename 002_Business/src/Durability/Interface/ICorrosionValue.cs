/*
 * Corrosion data at one Z level, numbered through IHasNumber. It keeps separate front and back
 * table lines, totals, rates, protection ints, CIR values and computed corrosion values.
 * IsCorrosionNull is get-only.
 */
using Business.Shared.Interface;
using Business.Interfaces;
using System.Runtime.CompilerServices;
using Common.Enums;
using Common.Utils;

namespace Business.Durability.Interface
{
    public interface ICorrosionValue: IHasNumber
    {
        ICorrosionValue CopyFrom();

        double Z { get; set; }

        /// <summary>
        /// CorrosionFrontType and CorrosionBackType are table lines, the same kind of argument that
        /// IDurabilityScenario.GetCorrosionEC3 takes together with a cir value and a service life.
        /// </summary>
        ICorrosionTableLine CorrosionFrontType { get; set; }

        double CorrosionFrontTotal { get; set; }

        double CorrosionFrontRates { get; set; }

        ICorrosionTableLine CorrosionBackType { get; set; }

        double CorrosionBackTotal { get; set; }

        double CorrosionBackRates { get; set; }

        int ProtectionFront { get; set; }

        int ProtectionBack { get; set; }

        /// <summary>
        /// CorrosionFrontRates corrected with CIR and serviceLife
        /// </summary>
        double ComputedCorrosionBack { get; set; }

        /// <summary>
        /// CorrosionBackRates corrected with CIR and serviceLife
        /// </summary>
        double ComputedCorrosionFront { get; set; }

        double CIRBack { get; set; }

        double CIRFront { get; set; }

        bool IsCorrosionNull { get; }
    }
}
