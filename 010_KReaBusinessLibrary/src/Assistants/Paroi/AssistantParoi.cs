/*
 * Keeps the wall-type choice of a parent assistant as three optional sub-assistants. When
 * UpdateFromAssistant gets one of those three types, it sets that one and clears the other two.
 * CopyFrom copies whichever sub-assistants the source holds into freshly built instances, so the
 * two objects never share one. GetLineToPrintWizard reads the first non-null sub-assistant to
 * build a print line labelled with the caller's text, so the choice made by UpdateFromAssistant
 * decides what gets printed.
 */
using System;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoi : Assistant
    {
        public AssistantParoiContinue AssistantParoiContinue { get; set; }

        public AssistantParoiComposite AssistantParoiComposite { get; set; }

        public AssistantParoiRideauPalplanche AssistantParoiRideauPalplanche { get; set; }

        /// <summary>
        /// Starts with no sub-assistant chosen, so GetLineToPrintWizard returns null until one is
        /// set.
        /// </summary>
        public AssistantParoi()
        {
            this.AssistantParoiContinue = null;
            this.AssistantParoiComposite = null;
            this.AssistantParoiRideauPalplanche = null;
        }

        /// <summary>
        /// Each branch builds a new instance before calling CopyFrom, so this object never holds
        /// the source's own sub-assistant instances; a null in the source stays null here.
        /// </summary>
        public void CopyFrom(AssistantParoi source)
        {
            if (source.AssistantParoiContinue == null)
                this.AssistantParoiContinue = null;
            else
            {
                this.AssistantParoiContinue = new AssistantParoiContinue();
                this.AssistantParoiContinue.CopyFrom(source.AssistantParoiContinue);
            }

            if (source.AssistantParoiComposite == null)
                this.AssistantParoiComposite = null;
            else
            {
                this.AssistantParoiComposite = new AssistantParoiComposite();
                this.AssistantParoiComposite.CopyFrom(source.AssistantParoiComposite);
            }

            if (source.AssistantParoiRideauPalplanche == null)
                this.AssistantParoiRideauPalplanche = null;
            else
            {
                this.AssistantParoiRideauPalplanche = new AssistantParoiRideauPalplanche();
                this.AssistantParoiRideauPalplanche.CopyFrom(source.AssistantParoiRideauPalplanche);
            }
        }

        /// <summary>
        /// Only clears earlier messages and reports HasError; it adds no checks of its own on the
        /// sub-assistants.
        /// </summary>
        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            return (!HasError);
        }

        /// <summary>
        /// An argument of any other type, or null, matches no branch and leaves all three
        /// properties as they were.
        /// </summary>
        public void UpdateFromAssistant(Assistant usedAssistant)
        {
            if (usedAssistant is AssistantParoiContinue)
            {
                this.AssistantParoiContinue = new AssistantParoiContinue();
                this.AssistantParoiContinue.CopyFrom((AssistantParoiContinue)usedAssistant);
                this.AssistantParoiComposite = null;
                this.AssistantParoiRideauPalplanche = null;
            }
            else if (usedAssistant is AssistantParoiComposite)
            {
                this.AssistantParoiContinue = null;
                this.AssistantParoiComposite = new AssistantParoiComposite();
                this.AssistantParoiComposite.CopyFrom((AssistantParoiComposite)usedAssistant);
                this.AssistantParoiRideauPalplanche = null;
            }
            else if (usedAssistant is AssistantParoiRideauPalplanche)
            {
                this.AssistantParoiContinue = null;
                this.AssistantParoiComposite = null;
                this.AssistantParoiRideauPalplanche = new AssistantParoiRideauPalplanche();
                this.AssistantParoiRideauPalplanche.CopyFrom((AssistantParoiRideauPalplanche)usedAssistant);
            }
        }

        /// <summary>
        /// Picks the first non-null sub-assistant in the order Continue, Composite,
        /// RideauPalplanche and sets the line's Action to libelle; with none set it returns null.
        /// </summary>
        public LineToPrintWizard GetLineToPrintWizard(string libelle)
        {
            LineToPrintWizardEcran result = null;

            if (this.AssistantParoiContinue != null)
                result = this.AssistantParoiContinue.GetLineToPrintWizard();
            else if (this.AssistantParoiComposite != null)
                result = this.AssistantParoiComposite.GetLineToPrintWizard();
            else if (this.AssistantParoiRideauPalplanche != null)
                result = this.AssistantParoiRideauPalplanche.GetLineToPrintWizard();

            if (result != null)
                result.Action = libelle;

            return result;
        }
    }
}
