/*
 * Collects the calculation factors: an approach type, ClassicalSf, single gammas and Dst/Stb gamma
 * pairs next to a DifferentiateDestStab flag, load factors, and drained and undrained
 * soil-parameter factors.
 */
using Common.Enums;

namespace Business.Dralelia.Interface
{
    public interface IDraleliaFactors
    {
        IDraleliaFactors CopyFrom();

        DraleliaFactorsApproachType FactorsType { get; set; }

        double ClassicalSf { get; set; }

        bool DifferentiateDestStab { get; set; }

        double GammaPaDst { get; set; }

        double GammaPaStb { get; set; }

        double GammaPb { get; set; }

        double GammaPwDst { get; set; }

        double GammaPwStb { get; set; }

        double GammaWallWeight { get; set; }

        double GammaAnc { get; set; }

        double GammaKrz { get; set; }

        /// <summary>
        /// Favorable and unfavorable factors are kept apart for soil loads and for wall loads. That
        /// gives four ILoadsFactors objects, each holding its own Q and G gammas.
        /// </summary>
        ILoadsFactors FavorableSoilLoads { get; set; }

        ILoadsFactors UnfavorableSoilLoads { get; set; }

        ILoadsFactors FavorableWallLoads { get; set; }

        ILoadsFactors UnfavorableWallLoads { get; set; }

        ISoilParametersFactors Drained { get; set; }

        ISoilParametersFactors Undrained { get; set; }

        /// <summary>
        /// PPE => True
        /// User => True
        /// Th2Step => False présente un intérêt lorsque Euro changent pour ulsStr, ulsGeo ....
        /// </summary>
        bool CanChangeFactors { get; }

        bool IsSlsPartialFactors { get; set; }
    }
}
