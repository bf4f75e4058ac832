/*
 * Stores the outcome of one Dralelia result case for one combination and wall type: scalar values,
 * nested Kranz, vertical and global equilibrium results, and a list of per-level results. CopyFrom
 * builds a new instance. It gets the nested results from their own CopyFrom methods and each level
 * from its CopyFromResult. GetZBottom and GetZtop reduce the level Z values to a minimum and a
 * maximum, and GetLSSP takes their difference. Each of these three returns NaN when the level list
 * is null or empty.
 */
using Common.Enums;
using Business.Dralelia.Interface;
using System.Collections.Generic;
using Common.Extensions;

namespace Business.Dralelia
{
    public class DraleliaCaseResult : IDraleliaCaseResult
    {
        public CombinationType Combination { get; set; }
        public WallDisplayType WallType { get; set; }
        public DraleliaResultCase ResultCase { get; set; }
        public DraleliaKernelErrorType Error { get; set; }
        public double LSSP { get; set; }
        public double Mass { get; set; }
        public double MMax { get; set; }
        /// <summary>
        /// CopyFrom calls CopyFrom on these three without a null check, so they start as empty
        /// objects and must not be set to null.
        /// </summary>
        public IKranzResults KranzResults { get; set; } = new KranzResults();
        public IVerticalEquilibriumResults VerticalEquilibriumResults { get; set; } = new VerticalEquilibriumResult();
        public IGlobalEquilibriumResults GlobalEquilibriumResults { get; set; } = new GlobalEquilibriumResult();
        public List<IDraleliaLevelResult> LevelResults { get; set; } = new List<IDraleliaLevelResult>();
        public bool ExportToDurability { get; set; } = true;

        public DraleliaCaseResult(CombinationType combinationType, DraleliaResultCase resultCase, WallDisplayType wallType)
        {
            Combination = combinationType;
            ResultCase = resultCase;
            WallType = wallType;
        }

        /// <summary>
        /// The identity values go in through the constructor. A null LevelResults stays null in the
        /// copy; otherwise a new list is built.
        /// </summary>
        public IDraleliaCaseResult CopyFrom()
        {
            return new DraleliaCaseResult(Combination, ResultCase, WallType)
            {
                Combination = Combination,
                WallType = WallType,
                ResultCase = ResultCase,
                Error = Error,
                LSSP = LSSP,
                Mass = Mass,
                MMax = MMax,
                KranzResults = KranzResults.CopyFrom(),
                VerticalEquilibriumResults = VerticalEquilibriumResults.CopyFrom(),
                GlobalEquilibriumResults = GlobalEquilibriumResults.CopyFrom(),
                LevelResults = LevelResults?.ConvertAll(x => x.CopyFromResult()),
                ExportToDurability = ExportToDurability
            };
        }

        public double GetZBottom()
        {
            if (LevelResults == null || LevelResults.Count == 0)
                return double.NaN;

            var val = LevelResults.NoNaNMin(resultLoad => resultLoad.Z);
            // An infinite or double.MaxValue minimum is reported as NaN, the same as having no
            // levels.
            if (double.IsInfinity(val) || val == double.MaxValue)
                return double.NaN;

            return val;
        }

        public double GetLSSP()
        {
            if (LevelResults == null || LevelResults.Count == 0)
                return double.NaN;

            var min = GetZBottom();
            var max = GetZtop();

            if (double.IsInfinity(max) || max == double.MaxValue)
                return double.NaN;

            // A NaN bottom carries through the subtraction, so only the top needs its own check.
            // For levels at Z = 2.0 and Z = -8.5 the result is 2.0 - (-8.5) = 10.5.
            return max - min;
        }

        public double GetZtop()
        {
            if (LevelResults == null || LevelResults.Count == 0)
                return double.NaN;

            var val = LevelResults.NoNaNMax(resultLoad => resultLoad.Z);
            if (double.IsInfinity(val) || val == double.MaxValue)
                return double.NaN;

            return val;
        }

    }

}
