using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Keeps an action's soil level in step with the ground top when the action's wall or its
    /// application side changes.
    /// </summary>
    public class ActionSoilLevelHelper
    {
        readonly KReaAction _action;
        Project.EnumEcran _lastwall;

        public ActionSoilLevelHelper(KReaAction action)
        {
            _action = action;
            // The wall is captured at construction and compared on each call.
            _lastwall = action.GetNumEcran();
        }

        /// <summary>
        /// Updates the <paramref name="setValue"/> behaviour based on :
        /// - if the action wall changed then recalculate the soilLevel of the wall on the given action side
        /// - if the action given side change then recalculate the soilLevel
        /// - else use the <paramref name="actualValue"/>
        /// </summary>
        /// <param name="setValue">Behaviour to set the soillevel</param>
        /// <param name="actualValue">value of the soillevel</param>
        /// <param name="newSide">the new side where the action will be applied</param>
        public void SetNewSoilLevelIfChanged(System.Action<Data> setValue, Data actualValue, KReaAction.EnumCoteParoi newSide)
        {
            // The wall can only change in double-wall projects. The wall check wins and uses the
            // action's current side; it returns without also applying a side change.
            if (_action.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == DonneesInitiales.ProjectOptions.EnumTypeProjet.DoubleEcran)
            {
                Project.EnumEcran wall = _action.GetNumEcran();
                if (wall != _lastwall)
                {
                    Data soilLevel = _action.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(_action.CoteApplication, _action.ParentPhase.NumeroPhase, true, true, false);
                    setValue(soilLevel);
                    _lastwall = wall;
                    return;
                }
            }
            // On a side change, the level is recomputed from the ground top on the new side.
            // _lastwall is left untouched here.
            if (newSide != _action.CoteApplication)
            {
                Data soilLevel = _action.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(newSide, _action.ParentPhase.NumeroPhase, true, true, false);
                setValue(soilLevel);
                return;
            }
            // Nothing changed, so the caller's value is passed back as is.
            setValue(actualValue);
        }
    }
}
