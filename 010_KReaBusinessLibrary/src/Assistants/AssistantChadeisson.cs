using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Printing.LineToPrintWizards;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Assistants
{
    /// <summary>
    /// Cet assistant calcul le coefficient de réaction pressiométrique via la méthode de Chadeisson.
    /// </summary>
    public class AssistantChadeisson : Assistant
    {
        // Jeux de points de chaque courbe
        private double[] pentes;         // pentes des droites
        /// <summary>
        /// Each chart curve i is a straight line φ = pentes[i]·c + ordonnees[i] that carries the
        /// value kh[i]; index 0 is a zero placeholder.
        /// </summary>
        private double[] ordonnees;      // ordonnées à l'orgine
        private double[] kh;             // coefficient de réaction correspondant à la courbe

        /// <summary>
        /// Cohesion
        /// </summary>
        public Data Cohesion { get; set; }

        /// <summary>
        /// angle de frottement
        /// </summary>
        public Data AngleFrottement { get; set; }

        /// <summary>
        /// Coefficient de réaction calculé par méthode de Chadeisson
        /// </summary>
        [XmlIgnore]
        public Data CoefficientReaction
        {
            get
            {

                // Coefficient de réaction calculé
                Data kh = new Data("kh", EnumDataType.CoefficientReaction, true);

                double ordonneeCourbePrecedente = 0;
                double ordonneeCourbe = 0;
                double deltaCourbes = 0;
                double deltaKH = 0;

                // Défaut : sup. aux abaques
                int i = 20;
                // Looks for the first curve lying above the given φ at this cohesion; if none is
                // found i stays at 20, which means beyond the last curve.
                for (int c = 0; c < 21; c++)
                {
                    // Ordonnée de la courbe n pour la cohésion donnée
                    ordonneeCourbe = pentes[c] * Cohesion.Value + ordonnees[c];
                    if (ordonneeCourbe > AngleFrottement.Value)
                    {
                        i = c;
                        break;
                    }
                }
                // Reads i − 1, so it depends on curve 0 (all zeros) always lying at or below a φ ≥
                // 0; when i = 0 is found, index −1 throws.
                ordonneeCourbePrecedente = pentes[i - 1] * Cohesion.Value + ordonnees[i - 1];
                deltaCourbes = ordonneeCourbe - ordonneeCourbePrecedente;
                deltaKH = this.kh[i] - this.kh[i - 1];
                // When the curves coincide kh keeps its default value.
                if (deltaCourbes != 0)
                {
                    // Linear interpolation of kh between the two bracketing curves, rounded to
                    // whole units. Example: kh 7000 and 8000, φ sitting halfway between them,
                    // gives 7500.
                    kh.Value = DataHelper.ScientificRound(this.kh[i] - deltaKH * (ordonneeCourbe - AngleFrottement.Value) / deltaCourbes, 0);
                }

                return kh;
            }
        }


        /// <summary>
        /// Initialise les données de l'assistant
        /// </summary>
        private void InitCurvesData()
        {
            pentes = new double[21];
            ordonnees = new double[21];
            kh = new double[21];

            pentes[0] = 0;
            ordonnees[0] = 0;
            kh[0] = 0;
            pentes[1] = -0.4118; ordonnees[1] = 7.0; kh[1] = 7000;
            pentes[2] = -0.4167; ordonnees[2] = 10; kh[2] = 8000;
            pentes[3] = -0.3906; ordonnees[3] = 12.5; kh[3] = 9000;
            pentes[4] = -0.3575; ordonnees[4] = 14.3; kh[4] = 10000;
            pentes[5] = -0.3286; ordonnees[5] = 16.1; kh[5] = 11000;
            pentes[6] = -0.3150; ordonnees[6] = 17.8; kh[6] = 12000;
            pentes[7] = -0.2969; ordonnees[7] = 19.0; kh[7] = 13000;
            pentes[8] = -0.2806; ordonnees[8] = 20.2; kh[8] = 14000;
            pentes[9] = -0.2622; ordonnees[9] = 21.5; kh[9] = 15000;
            pentes[10] = -0.2111; ordonnees[10] = 26; kh[10] = 20000;
            pentes[11] = -0.1511; ordonnees[11] = 31.6; kh[11] = 30000;
            pentes[12] = -0.1189; ordonnees[12] = 35; kh[12] = 40000;
            pentes[13] = -0.1067; ordonnees[13] = 37.8;kh[13] = 50000;
            pentes[14] = -0.0944; ordonnees[14] = 40; kh[14] = 60000;
            pentes[15] = -0.0833; ordonnees[15] = 41.5;kh[15] = 70000;
            pentes[16] = -0.0778; ordonnees[16] = 43; kh[16] = 80000;
            pentes[17] = -0.0722; ordonnees[17] = 44; kh[17] = 90000;
            pentes[18] = -0.0667; ordonnees[18] = 45; kh[18] = 100000;
            pentes[19] = -0.0593; ordonnees[19] = 46.84; kh[19] = 120000;
            pentes[20] = -0.0563; ordonnees[20] = 48.26; kh[20] = 140000;

        }
        
        /// <summary>
        /// Constructeur pas défaut
        /// </summary>
        public AssistantChadeisson()
        {
            InitCurvesData();
            AngleFrottement = new Data("φ", EnumDataType.Angle, false);
            Cohesion = new Data("c", EnumDataType.Cohesion, false);
        }

        /// <summary>
        /// Met_à_jour les données par défaut de l'assistant en fonction des valeurs du sol fournies.
        /// </summary>
        public void UpdateDefaultValuesFromSoil(Soil solSource)
        {
            this.AngleFrottement.CopyFrom(solSource.AngleFrottement);
            this.Cohesion.CopyFrom(solSource.Cohesion);
        }

        /// <summary>
        /// Copie les données d'un AssistantChadeisson source dans cet objet.
        /// </summary>
        /// <param name="source"></param>
        public void CopyFrom(AssistantChadeisson source)
        {
            AngleFrottement.CopyFrom(source.AngleFrottement);
            Cohesion.CopyFrom(source.Cohesion);

            this.ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        /// <summary>
        /// Vérification de l'intégrité des données.
        /// </summary>
        /// <returns></returns>
        public override bool CheckIntegrity()
        {
            this.ErrorMessages.Clear();
            var ang = DataHelper.CheckDataFormat(this.AngleFrottement, this.ErrorMessages);
            var coh = DataHelper.CheckDataFormat(this.Cohesion, this.ErrorMessages);
            // Si phi rentré
            if (!DataHelper.IsNullOrVoid(ang))
            {
                AngleFrottement.CopyFrom(ang);
                // Vérifie que la valeur de l'angle est au sein des abaques 
                if (ang.Value < 0 || ang.Value > 48)
                {
                    AddError(AngleFrottement, "AssistantCoefReactionForm.DataHorsAbaquesChadeissonPhi");
                }
            }            

            // Si c rentré
            if (!DataHelper.IsNullOrVoid(coh))
            {
                Cohesion.CopyFrom(coh);
                // Vérifie que la valeur de la cohésion est au sein des abaques 
                if (coh.Value < 0 || coh.Value > 90)
                {
                    AddError(Cohesion, "AssistantCoefReactionForm.DataHorsAbaquesChadeissonC");
                }
            }   

            // Returns true when the data are valid.
            return !HasError;
        }


        /// <summary>
        /// Obtiens le nom de la courbe en fonction du kh.
        /// </summary>
        /// <param name="numCourbe"></param>
        /// <returns></returns>
        public string getTitreCourbe(int numCourbe)
        {
            Data b = new Data("", EnumDataType.CoefficientReaction, true);
            b.Value = kh[numCourbe];
            return (b.DisplayValueAndUnit);
        }

        /// <summary>
        /// Renvoi les coordonnées d'une courbe pour le graphique Chadeisson.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public double[][] getAbaqueSerieForChart(int i)
        {
            // i: num courbe dans tableau

            // Définition des variables en sortie
            double[][] serie = new double[2][];
            serie[0] = new double[2];
            serie[1] = new double[2];

            // Curves 1 to 9 run down to the cohesion axis, ending at c = −ordonnee/pente, where φ
            // reaches 0.
            if (i > 0 && i < 10)
            {
                serie[0][1] = 0;
                serie[0][0] = ordonnees[i];
                serie[1][1] = ordonnees[i] / -pentes[i];
                serie[1][0] = 0;
            }
            else if (i >= 10 && i < 19)
            {
                serie[0][1] = 0;
                serie[0][0] = ordonnees[i];
                serie[1][1] = 90;
                serie[1][0] = pentes[i] * 90 + ordonnees[i];
            }
            else if (i == 19)
            {
                serie[0][1] = 0;
                serie[0][0] = 46.84;
                serie[1][1] = 90;
                serie[1][0] = 41.5;
            }
            else if (i == 20)
            {
                serie[0][1] = 0;
                serie[0][0] = 48.26;
                serie[1][1] = 90;
                serie[1][0] = 43.2;
            }
           
            return serie;
        }

        /// <summary>
        /// Renvoi l'assistant pour l'impression du calcul via Chadeisson.
        /// </summary>
        /// <returns></returns>
        public LineToPrintWizardKhChadeisson GetLineToPrintWizard()
        {        
            
            var ltpw = new Printing.LineToPrintWizards.LineToPrintWizardKhChadeisson();
            ltpw.c = new Data(Cohesion);
            ltpw.Phi = new Data(AngleFrottement);            
            ltpw.kh = new Data(CoefficientReaction);
            
            return ltpw;
        }
    }
}
