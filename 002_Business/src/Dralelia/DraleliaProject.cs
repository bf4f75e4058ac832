/*
 * Holds a Dralelia project's scenarios, tracks the current one and exposes a wall display type
 * derived from that scenario's project type. CopyFrom deep-copies each scenario and points the
 * copy's CurrentScenario at the copy in the same position, so the two projects share no scenario
 * objects.
 */
namespace Business.Dralelia
{
    using Business.Dralelia.Interface;
    using Business.Shared;
    using Business.Shared.Interface;
    using Common;
    using Common.Enums;
		
    public class DraleliaProject : ScenarioManager<IDraleliaScenario>, IDraleliaProject
    {
        public DraleliaProject() {}

				public override IScenarioManager<IDraleliaScenario> CopyFrom()
        {
            DraleliaProject res = new DraleliaProject();
						// The current scenario is found by reference, so the copy's current
						// scenario sits at the same index as the original's.
						int idx = Scenarios.FindIndex(x => ReferenceEquals(x, CurrentScenario));
            foreach (var s in Scenarios)
            {
                res.Scenarios.Add(s.CopyFrom());
						}
						// A current scenario that is not in the list falls back to the first copy.
						// With no scenarios, the copy's CurrentScenario is left unset.
						if(idx == -1 && Scenarios.Count != 0)
						{
							res.CurrentScenario= res.Scenarios[0];
						}
						else if (idx != -1)
						{
							res.CurrentScenario = res.Scenarios[idx];						
						}

            // The value is copied through the field because the setter would drop it unless the
            // current scenario is HeadWallAndAnchorWall.
            res._wallDisplayType = _wallDisplayType;
            return res;
        }
				
				private WallDisplayType _wallDisplayType;
        /// <summary>
        /// Only HeadWallAndAnchorWall projects keep a chosen display type. The others derive it from
        /// the project type, and the setter ignores their values. Both accessors need CurrentScenario set.
        /// </summary>
        public override WallDisplayType WallDisplayType
        {
            get
            {
                return CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall ? _wallDisplayType : (CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall ? WallDisplayType.AnchorWall : WallDisplayType.HeadWall);
            }
            set {
                if (CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                {
                    _wallDisplayType = value;
                }
            }
        }
    }
}
