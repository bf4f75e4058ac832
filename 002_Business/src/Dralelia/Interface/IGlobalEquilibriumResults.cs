/*
 * Holds the outputs of a global equilibrium check. These cover levels, an anchor reaction split
 * into horizontal, vertical and axial parts, safety and force ratios, embedment and Ch check
 * flags, foot values for shear, bending, rotation, displacement and axial load, and the exact
 * limits of the Ch zone.
 */
namespace Business.Dralelia.Interface
{
    public interface IGlobalEquilibriumResults
    {
        IGlobalEquilibriumResults CopyFrom();

        double Z0 { get; set; }

        double T { get; set; }

        double Ch { get; set; }

        double Zp { get; set; }
       
        double AnchorReactionHorizontal { get; set; }

        double AnchorReactionVertical { get; set; }

        double AnchorReactionAxial { get; set; }

        double Zc { get; set; }

        double Za1 { get; set; }

        double DeltaF { get; set; }

        double Sf { get; set; }

        double F0 { get; set; }

        double Fb { get; set; }

        double RatioFbF0 { get; set; }

        bool EmbedmentLengthCheck { get; set; }

        double Cmd { get; set; }

        double AlphaChCmd { get; set; }

        bool CheckCh { get; set; }

        double ShearFoot { get; set; }

        double BendingFoot { get; set; }

        double RotationFoot { get; set; }

        double DisplacementFoot { get; set; }

        double AxialLoadFoot { get; set; }

        double ExactHalfLenght { get; set; }

        double ExactTopLevelZoneCh { get; set; }

        double ExactBottomLevelZoneCh { get; set; }

        /// <summary>
        /// These two are the only int members; every other value in this interface is a double or a
        /// bool.
        /// </summary>
        int ZcBelowWallElementIndex { get; set; }

        int FirstWallElementZoneCh { get; set; }
    }
}
