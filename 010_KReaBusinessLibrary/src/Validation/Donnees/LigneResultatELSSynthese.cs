/*
 * Holds one ELS (serviceability) synthesis line for a phase and load combination: five scalar
 * results and an array of anchor efforts. The seeded constructor sets every scalar to one value
 * and leaves the anchor array empty. GetComparaisonResult builds a new line whose values are
 * MathTools.CalcRatio of the compared line against this one, with signs flipped when the context
 * is inverted. GetMaxValue scans a line for its largest value, and SaveToCSV writes the line as
 * one semicolon-separated row.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Validation.Donnees
{
    public class LigneResultatELSSynthese
    {
        /// <summary>
        /// These are public fields because XmlSerializer writes public fields, so renaming one
        /// changes the element names in saved synthesis files.
        /// </summary>
        public int NumeroPhase;
        public int NumeroCombinaison;
        public double deplacementEnTete;
        public double deplacementMax;
        public double momentMax;
        public double effortTranchantMax;
        public double rapportButee;
        /// <summary>
        /// Anchor efforts are stored by position, so two lines can only be compared slot by slot
        /// when both lists were built in the same order.
        /// </summary>
        public double[] effortsAncrages;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild lines on load;
        /// effortsAncrages stays null until it is assigned.
        /// </summary>
        public LigneResultatELSSynthese()
        {
        }

        /// <summary>
        /// Seeds every scalar with initValue and creates an empty anchor array, so GetMaxValue and
        /// SaveToCSV never meet a null array on a line built here.
        /// </summary>
        public LigneResultatELSSynthese(Int32 numeroPhase, Int32 numeroCombinaison, Double initValue)
        {
            NumeroPhase = numeroPhase;
            NumeroCombinaison = numeroCombinaison;
            deplacementEnTete = initValue;
            deplacementMax = initValue;
            momentMax = initValue;
            effortTranchantMax = initValue;
            rapportButee = initValue;
            effortsAncrages = new double[0];
        }

        public LigneResultatELSSynthese GetComparaisonResult(SyntheseContext contextSynth, LigneResultatELSSynthese lineToCompare)
        {
            LigneResultatELSSynthese comparaisonResult = new LigneResultatELSSynthese();
            
            // signSol is -1 when the context is inverted, and it multiplies this line's
            // displacements, moment, shear and anchor efforts; rapportButee is passed without it.
            Double signSol = contextSynth.Inverse ? -1 : 1;

            comparaisonResult.NumeroPhase = NumeroPhase;
            comparaisonResult.NumeroCombinaison = NumeroCombinaison;
            comparaisonResult.deplacementEnTete = MathTools.CalcRatio(lineToCompare.deplacementEnTete, deplacementEnTete * signSol);
            comparaisonResult.deplacementMax = MathTools.CalcRatio(lineToCompare.deplacementMax, deplacementMax * signSol);
            comparaisonResult.momentMax = MathTools.CalcRatio(lineToCompare.momentMax, momentMax * signSol);
            comparaisonResult.effortTranchantMax = MathTools.CalcRatio(lineToCompare.effortTranchantMax, effortTranchantMax * signSol);
            comparaisonResult.rapportButee = MathTools.CalcRatio(lineToCompare.rapportButee, rapportButee);

            // The result array is sized from this line's anchors, so its length follows the
            // reference side and ignores the compared line's count.
            comparaisonResult.effortsAncrages = new double[this.effortsAncrages.Length];

            // Anchors are paired by index only when both lines have the same count; for example, 3
            // anchors here against 2 there gives [1, 1, 1].
            if (this.effortsAncrages.Length == lineToCompare.effortsAncrages.Length)
            {
                for (int i = 0; i < this.effortsAncrages.Length; ++i)
                {
                    comparaisonResult.effortsAncrages[i] = MathTools.CalcRatio(lineToCompare.effortsAncrages[i], this.effortsAncrages[i] * signSol);
                }
            }
            else
            {
                for (int i = 0; i < this.effortsAncrages.Length; ++i)
                {
                    comparaisonResult.effortsAncrages[i] = 1;
                }
            }

            return comparaisonResult;
        }

        internal void SaveToCSV(StreamWriter file)
        {
            // Numbers are concatenated with their current-culture ToString, so a culture that uses
            // a decimal comma still keeps ';' as the only field separator. The row ends with the
            // anchor fields, each followed by ';'.
            file.WriteLine(NumeroPhase + ";" +
                           NumeroCombinaison + ";" +
                           deplacementEnTete + ";" +
                           deplacementMax + ";" +
                           momentMax + ";" +
                           effortTranchantMax + ";" +
                           rapportButee + ";" +
                           EffortsAncragesToCSV());
        }

        private String EffortsAncragesToCSV()
        {
            String toReturn = "";

            // Each anchor value gets a trailing ';'; for example, [1.5, 2] under an
            // invariant-style culture gives "1.5;2;", and an empty array gives "".
            for (int i = 0; i < this.effortsAncrages.Length; ++i)
            {
                toReturn += (effortsAncrages[i]).ToString(CultureInfo.CurrentCulture) + ";";
            }

            return toReturn;
        }


        internal Double GetMaxValue()
        {
            // max starts at 0, so a line whose values are all zero or negative returns 0; for
            // example, momentMax -4 and all else 0 gives 0.
            Double max = 0;

            if (deplacementEnTete > max)
            {
                max = deplacementEnTete;
            }
            if (deplacementMax > max)
            {
                max = deplacementMax;
            }
            if (momentMax > max)
            {
                max = momentMax;
            }
            if (effortTranchantMax > max)
            {
                max = effortTranchantMax;
            }
            if (effortTranchantMax > max)
            {
                max = effortTranchantMax;
            }
            if (rapportButee > max)
            {
                max = rapportButee;
            }
             
            // Anchor values take part in the same scan as the scalar fields, so one large anchor
            // ratio can set the line's maximum.
            for (int i = 0; i < this.effortsAncrages.Length; ++i)
            {
                if (effortsAncrages[i] > max)
                {
                    max = effortsAncrages[i];
                }
            }

            return max;
        }
    }
}
