/*
 * Groups a project's actions into seven lists, one per anchoring-related action kind, and keeps
 * their combined size in AncragesCount. The constructor does all the work in one pass. For each
 * kind, a helper takes every matching action from the first wall's phasing and, in a double-wall
 * project, also takes the second wall's. AncragesCount is computed only during construction, so
 * assigning a list through its public setter afterwards leaves the count unchanged.
 */
using System.Collections.Generic;

namespace Providers.File.PelviRen.impl
{
    internal class k0ListAncrageProjet
    {
        public List<KReaBusinessLibrary.Actions.KReaAction> listeTirant { get; set; }
        public List<KReaBusinessLibrary.Actions.KReaAction> listeButon { get; set; }
        public List<KReaBusinessLibrary.Actions.KReaAction> listeLiaison { get; set; }
        public List<KReaBusinessLibrary.Actions.KReaAction> listeEncastrement { get; set; }
        public List<KReaBusinessLibrary.Actions.KReaAction> listeAppuiSurfacique { get; set; }
        public List<KReaBusinessLibrary.Actions.KReaAction> listeLierne { get; set; }
        public List<KReaBusinessLibrary.Actions.KReaAction> listeDalle { get; set; }

        public k0ListAncrageProjet(KReaBusinessLibrary.Project project) { GenereListesActions(project); }

        /// <summary>
        /// Sum of the seven list sizes after construction; for example, 3 tirants, 2 butons and 4
        /// dalles, with the other lists empty, give 9.
        /// </summary>
        public int AncragesCount { get; private set; }

        private void GenereListesActions(KReaBusinessLibrary.Project project)
        {
            // Each list's size is added right after that list is built, so the count follows the
            // order of the seven calls below.
            AncragesCount = 0;
            listeTirant = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.Tirant));
            AncragesCount += listeTirant.Count;
            listeButon = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.Buton));
            AncragesCount += listeButon.Count;
            listeLiaison = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.AncrageLiaison));
            AncragesCount += listeLiaison.Count;
            listeEncastrement = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.Encastrement));
            AncragesCount += listeEncastrement.Count;
            listeAppuiSurfacique = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.AppuiSurfacique));
            AncragesCount += listeAppuiSurfacique.Count;
            listeLierne = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.Lierne));
            AncragesCount += listeLierne.Count;
            listeDalle = GenereListeAction(project, (KReaBusinessLibrary.Actions.KReaAction.EnumActions.Dalle));
            AncragesCount += listeDalle.Count;
        }


        /// <summary>
        /// Returns the first wall's actions of the given kind, followed by the second wall's when
        /// that wall is included.
        /// </summary>
        private List<KReaBusinessLibrary.Actions.KReaAction> GenereListeAction(KReaBusinessLibrary.Project project, KReaBusinessLibrary.Actions.KReaAction.EnumActions typeAction)
        {
            List<KReaBusinessLibrary.Actions.KReaAction> liste = project.DonneesProjet1.Phasage.GetAllActionsOfType(typeAction, -1, true);
            // Only double-wall projects add the second wall's phasing, and Liaison and Dalle are
            // never taken from it, so those two lists hold first-wall actions alone.
            if (project.ProjectOptions.TypeProjet == KReaBusinessLibrary.DonneesInitiales.ProjectOptions.EnumTypeProjet.DoubleEcran && (typeAction != KReaBusinessLibrary.Actions.KReaAction.EnumActions.AncrageLiaison && typeAction != KReaBusinessLibrary.Actions.KReaAction.EnumActions.Dalle))
            {
                // Appends to the list returned for the first wall, so its actions stay ahead of
                // the second wall's.
                liste.AddRange(project.DonneesProjet2.Phasage.GetAllActionsOfType(typeAction, -1, true));
            }

            return liste;
        }
    }
}
