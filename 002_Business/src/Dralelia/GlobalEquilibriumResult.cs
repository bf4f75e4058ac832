/*
 * Holds the global equilibrium values computed for one case result; DraleliaCaseResult starts each
 * case with a fresh instance. The values are a set of doubles, flags and element indexes. The only
 * logic is CopyFrom, which returns a new instance filled from the values named in its initializer.
 */
using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    public class GlobalEquilibriumResult : IGlobalEquilibriumResults
    {
        public double Cmd { get; set; }
        public double T0 { get; set; }
        public double Za1 { get; set; }
        public double Z0 { get; set; }
        public double Zc { get; set; }
        public double Zp { get; set; }
        public double T { get; set; }
        public double F0 { get; set; }
        public double Fb { get; set; }

        public double Ch { get; set; }
        public double AnchorReactionHorizontal { get; set; }
        public double AnchorReactionVertical { get; set; }
        public double AnchorReactionAxial { get; set; }
        public double DeltaF { get; set; }
        public double Sf { get; set; }
        public double RatioFbF0 { get; set; }
        public double AlphaChCmd { get; set; }
        public double DisplacementFoot { get; set; }
        public double RotationFoot { get; set; }
        public double ShearFoot { get; set; }
        public double AxialLoadFoot { get; set; }
        public double BendingFoot { get; set; }
        public bool CheckCh { get; set; }
        public int ZcBelowWallElementIndex { get; set; }
        public double ExactHalfLenght { get; set; }
        public double ExactTopLevelZoneCh { get; set; }
        public double ExactBottomLevelZoneCh { get; set; }
        public int FirstWallElementZoneCh { get; set; }
        public bool EmbedmentLengthCheck { get; set; }

        /// <summary>
        /// Only the properties listed in the initializer reach the copy. ZcBelowWallElementIndex,
        /// ExactHalfLenght, ExactTopLevelZoneCh, ExactBottomLevelZoneCh, FirstWallElementZoneCh and
        /// EmbedmentLengthCheck are not listed, so they take their defaults in the new instance. A
        /// property added to the class needs an entry here to be carried over.
        /// </summary>
        public IGlobalEquilibriumResults CopyFrom()
        {
            return new GlobalEquilibriumResult
            {
                Cmd = Cmd,
                T0 = T0,
                Za1 = Za1,
                Z0 = Z0,
                Zc = Zc,
                Zp = Zp,
                T = T,
                F0 = F0,
                Fb = Fb,
                Ch = Ch,
                AnchorReactionHorizontal = AnchorReactionHorizontal,
                AnchorReactionVertical = AnchorReactionVertical,
                AnchorReactionAxial = AnchorReactionAxial,
                DeltaF = DeltaF,
                Sf = Sf,
                RatioFbF0 = RatioFbF0,
                AlphaChCmd = AlphaChCmd,
                DisplacementFoot = DisplacementFoot,
                RotationFoot = RotationFoot,
                ShearFoot = ShearFoot,
                AxialLoadFoot = AxialLoadFoot,
                BendingFoot = BendingFoot,
                CheckCh = CheckCh
            };
        }
    }
}
