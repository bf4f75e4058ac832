/*
 * Computes a reaction coefficient kh = Em / (α·a/2 + 0.133·(9a)^α) from three layer inputs: Em, α
 * and a. The base class holds Em and α, and this class adds a. CheckIntegrity ensures the three
 * fields exist, copies back the values that parse and requires each to be strictly positive.
 * CoefficientReaction is recomputed on every read and is not serialized. GetLineToPrintWizard puts
 * the inputs and the result into a print line.
 */
using System;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantBalay : AssistantBalaySchmitt
    {
        #region propriétés

        public Data ParametreDimensionnel { get; set; }

        [XmlIgnore]
        public Data CoefficientReaction
        {
            get
            {
                // The result starts void and stays void when any input is null or void, or when
                // the denominator is exactly zero.
                Data coeffReaction = new Data("kh", EnumDataType.CoefficientReaction, true);
                
                if (!DataHelper.IsNullOrVoid(ParametreDimensionnel)
                    && !DataHelper.IsNullOrVoid(ModuleDeformationPressiometriqueCouche)
                    && !DataHelper.IsNullOrVoid(CoefficientRheologiqueCouche)
                    )
                {
                    // Worked example: a = 0.5, α = 0.5, Em = 10000 gives 0.125 + 0.133·√4.5 ≈
                    // 0.125 + 0.282 = 0.407, so kh ≈ 24560.
                    double premierTerme = (CoefficientRheologiqueCouche.Value*ParametreDimensionnel.Value/2);
                    // With a non-positive a and a fractional α, Math.Pow returns NaN.
                    // CheckIntegrity rejects non-positive a and α, but this getter does not check
                    // them itself.
                    double deuxiemeTerme = Math.Pow(9 * ParametreDimensionnel.Value, CoefficientRheologiqueCouche.Value);
                    double dividendeTerme = premierTerme + 0.133 * deuxiemeTerme;

                    if(dividendeTerme!=0) 
                        coeffReaction.Value = ModuleDeformationPressiometriqueCouche.Value / dividendeTerme;
                }
                return coeffReaction;
            }
        }

        #endregion propriétés

        #region Constructeurs

        public AssistantBalay()
        {
            ParametreDimensionnel = new Data("a",EnumDataType.DistanceCote, false);
        }

        /// <summary>
        /// base.CopyFrom already copies α, Em, the error list and a fresh copy of the α
        /// sub-assistant. This overload also copies a.
        /// </summary>
        public void CopyFrom(AssistantBalay source)
        {
            base.CopyFrom(source);

            ParametreDimensionnel.CopyFrom(source.ParametreDimensionnel);
            ModuleDeformationPressiometriqueCouche.CopyFrom(source.ModuleDeformationPressiometriqueCouche);
            CoefficientRheologiqueCouche.CopyFrom(source.CoefficientRheologiqueCouche);

            ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        #endregion Constructeurs

        #region implémentation des interfaces

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            // The three fields go through GetInitializedData with their symbol and unit before the
            // format checks read them.
            CoefficientRheologiqueCouche = DataHelper.GetInitializedData(CoefficientRheologiqueCouche, "α", EnumDataType.SansUnite, false);
            ModuleDeformationPressiometriqueCouche = DataHelper.GetInitializedData(ModuleDeformationPressiometriqueCouche, "Em", EnumDataType.Rigidite, false);
            ParametreDimensionnel = DataHelper.GetInitializedData(ParametreDimensionnel, "a", EnumDataType.DistanceCote, false);

            Data newParametreDimensionnel = DataHelper.CheckDataFormat(ParametreDimensionnel, ErrorMessages);
            Data newCoefficientRheologiqueCouche = DataHelper.CheckDataFormat(CoefficientRheologiqueCouche, ErrorMessages);
            Data newModuleDeformationPressiometriqueCouche = DataHelper.CheckDataFormat(ModuleDeformationPressiometriqueCouche, ErrorMessages);
            
            // Contrôle validité des valeurs
            if (!DataHelper.IsNullOrVoid(newParametreDimensionnel))
            {
                ParametreDimensionnel.CopyFrom(newParametreDimensionnel);
                // Unlike the stiffness assistants, which only reject zero, all three inputs here
                // must be strictly positive. a and α feed the power term (9a)^α.
                if (newParametreDimensionnel.Value <= 0)
                    AddError(ParametreDimensionnel, "AssistantCoefReactionForm.DataSuperieurZero");
            }
            if (!DataHelper.IsNullOrVoid(newCoefficientRheologiqueCouche))
            {
                CoefficientRheologiqueCouche.CopyFrom(newCoefficientRheologiqueCouche);
                if (newCoefficientRheologiqueCouche.Value <= 0)
                    AddError(CoefficientRheologiqueCouche, "AssistantCoefReactionForm.DataSuperieurZero");
            }
            if (!DataHelper.IsNullOrVoid(newModuleDeformationPressiometriqueCouche))
            {
                ModuleDeformationPressiometriqueCouche.CopyFrom(newModuleDeformationPressiometriqueCouche);
                if (newModuleDeformationPressiometriqueCouche.Value <= 0)
                    AddError(ModuleDeformationPressiometriqueCouche, "AssistantCoefPartielsForm.DataSuperieurZero");
            }

            return !HasError;
        }

        #endregion implémentation des interfaces

        /// <summary>
        /// kh is evaluated once, here, from the current inputs. Em, α and a are each wrapped in a
        /// new Data for the line.
        /// </summary>
        public LineToPrintWizardKhBalay GetLineToPrintWizard()
        {
            // Ligne de calcul
            LineToPrintWizardKhBalay lLineToPrintWizard = new LineToPrintWizardKhBalay();
            lLineToPrintWizard.Em = new Data(ModuleDeformationPressiometriqueCouche);
            lLineToPrintWizard.Alpha = new Data(CoefficientRheologiqueCouche);
            lLineToPrintWizard.a = new Data(ParametreDimensionnel);
            lLineToPrintWizard.kh = new Data(CoefficientReaction);
            return lLineToPrintWizard;
        }
    }
}
