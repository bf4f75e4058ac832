/*
 * Holds the partial factors for a calculation: scalar gamma values, a classical safety factor, the
 * approach type, and six nested groups for favorable and unfavorable soil and wall loads and for
 * drained and undrained soil parameters. The nested groups start as new instances, so they are
 * non-null unless replaced. CopyFrom copies the scalars by value and each nested group through its
 * own CopyFrom.
 */
using Business.Dralelia.Interface;
using Common.Enums;

namespace Business.Dralelia
{
    public class DraleliaFactors: IDraleliaFactors
    {
        /// <summary>
        /// A nested group set to null makes this throw, because its CopyFrom is called without a
        /// null check.
        /// </summary>
        public IDraleliaFactors CopyFrom()
        {
            return new DraleliaFactors()
            {
                DifferentiateDestStab = DifferentiateDestStab,
                GammaPaDst = GammaPaDst,
                GammaPaStb = GammaPaStb,
                GammaPb = GammaPb,
                GammaPwDst = GammaPwDst,
                GammaPwStb = GammaPwStb,
                GammaWallWeight = GammaWallWeight,
                GammaAnc = GammaAnc,
                GammaKrz = GammaKrz,
                FactorsType = FactorsType,
                ClassicalSf = ClassicalSf,
                FavorableSoilLoads = FavorableSoilLoads.CopyFrom(),
                UnfavorableSoilLoads = UnfavorableSoilLoads.CopyFrom(),
                FavorableWallLoads = FavorableWallLoads.CopyFrom(),
                UnfavorableWallLoads = UnfavorableWallLoads.CopyFrom(),
                Drained = Drained.CopyFrom(),
                Undrained = Undrained.CopyFrom()
            };
        }

        /// <summary>
        /// Starts as true, while the other flag, IsSlsPartialFactors, starts as false.
        /// </summary>
        public bool DifferentiateDestStab { get; set; } = true;

        public double ClassicalSf { get; set; }

        public double GammaPaDst { get; set; }

        public double GammaPaStb { get; set; }

        public double GammaPb { get; set; }

        public double GammaPwDst { get; set; }

        public double GammaPwStb { get; set; }

        public double GammaWallWeight { get; set; }

        public double GammaAnc { get; set; }

        public double GammaKrz { get; set; }
       
        public ILoadsFactors FavorableSoilLoads { get; set; } = new LoadsFactors();

        public ILoadsFactors UnfavorableSoilLoads { get; set; } = new LoadsFactors();

        public ILoadsFactors FavorableWallLoads { get; set; } = new LoadsFactors();

        public ILoadsFactors UnfavorableWallLoads { get; set; } = new LoadsFactors();

        public ISoilParametersFactors Drained { get; set; } = new SoilParametersFactors();

        public ISoilParametersFactors Undrained { get; set; } = new SoilParametersFactors();

        public DraleliaFactorsApproachType FactorsType { get; set; }

        /// <summary>
        /// Read-only and worked out from FactorsType on each read: only the Custom approach allows
        /// the factors to be edited.
        /// </summary>
        public bool CanChangeFactors
        {
            get { return FactorsType == DraleliaFactorsApproachType.Custom; }
        }

        public bool IsSlsPartialFactors { get; set; }
    }
}
