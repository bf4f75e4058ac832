/*
 * Abstract base holding a layer's α and Em fields and an optional AssistantCoefRheologiqueAlpha
 * sub-assistant. The constructor creates both fields empty and leaves the sub-assistant null.
 * CopyFrom mirrors another instance into these existing objects.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public abstract class AssistantBalaySchmitt : Assistant
    {
        #region propriétés

        public Data CoefficientRheologiqueCouche { get; set; }

        public Data ModuleDeformationPressiometriqueCouche { get; set; }
    
        public AssistantCoefRheologiqueAlpha AssistantCoefRheologiqueAlpha { get; set; }
        
        #endregion propriétés

        #region Constructeurs

        protected AssistantBalaySchmitt()
        { 
            CoefficientRheologiqueCouche = new Data("α", EnumDataType.SansUnite, false);
            ModuleDeformationPressiometriqueCouche = new Data("Em", EnumDataType.Rigidite, false);
            AssistantCoefRheologiqueAlpha = null;
        }

        /// <summary>
        /// The sub-assistant is not shared: a new one is created and filled from the source. When
        /// the source has none, this one is set to null as well.
        /// </summary>
        public void CopyFrom(AssistantBalaySchmitt source)
        {
            CoefficientRheologiqueCouche.CopyFrom(source.CoefficientRheologiqueCouche);
            ModuleDeformationPressiometriqueCouche.CopyFrom(source.ModuleDeformationPressiometriqueCouche);
            if (source.AssistantCoefRheologiqueAlpha != null)
            {
                AssistantCoefRheologiqueAlpha = new AssistantCoefRheologiqueAlpha();
                AssistantCoefRheologiqueAlpha.CopyFrom(source.AssistantCoefRheologiqueAlpha);
            }
            else
                AssistantCoefRheologiqueAlpha = null;

            ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        #endregion Constructeurs
    }
}
