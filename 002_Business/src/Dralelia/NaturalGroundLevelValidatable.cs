/*
 * Validates the natural ground level of one side of one wall against field ranges and against
 * geometric rules taken from the wall, the other side and the scenario. InternalValidated runs all
 * six field checks with &, so each failing field adds its own message naming the field and the
 * side. Fields that the ground shape does not use pass at once. The slope angle is also capped by
 * the smallest PhiK of the soil layers.
 */
using Business.Interfaces;
using Business.Shared.Interface;
using Business.Dralelia.Interface;
using Business.Shared.Validation;
using Common.Enums;
using System.Collections.Generic;
using Common.Language;


namespace Business.Dralelia
{
    public class NaturalGroundLevelValidatable : Business.Shared.Validation.Validatable<INaturalGroundLevel,IDraleliaScenario>
    {
        private IDraleliaScenario _scenario;
        private IWall _wall;
        private ISoil _soil;
        private WallDisplayType _wallType;
        private SideType _side;

        public NaturalGroundLevelValidatable(INaturalGroundLevel item, IDraleliaScenario scenario, IWall wall, ISoil soil, SideType side, ISheetPileProvider provider)
            : base(item, provider)
        {
            _scenario = scenario;
            _wall = wall;
            _soil = soil;
            // Compared by reference, so only the scenario's own head wall instance counts as HeadWall.
            _wallType = scenario.HeadWall == wall ? WallDisplayType.HeadWall : WallDisplayType.AnchorWall;
            _side = side;
        }

        public override bool InternalValidated()
        {
            return CheckZ0(Item.Z0, Errors)
                & CheckZ1(Item.Z1, Errors)
                & CheckA(Item.A, Errors)
                & CheckB(Item.B, Errors)
                & CheckBeta(Item.Beta, Errors)
                & CheckDeltaA(Item.DeltaA, Errors);
        }

        public bool CheckZ0(double toCheck, List<string> errors = null)
        {
            var res = CheckField(DataValueType.Z, toCheck);

            // Front ground may not sit above the back ground of the same wall: with a back Z0 of
            // 0.00, a front Z0 of 0.50 fails.
            if (_side == SideType.FrontSide && toCheck > _wall.BackSideProperties.Soil.GroundLevel.Z0)
                res = false;

            // Only the head wall is held to the pile top here; an anchor wall may have ground
            // above its pile top unless the type is Berm.
            if (toCheck > _wall.Geometry.ZTopSheetPile && _wallType == WallDisplayType.HeadWall)
                res = false;

            // Berm ground cannot start above the pile top, whichever wall this is.
            if (Item.Type == NGLType.Berm && toCheck > _wall.Geometry.ZTopSheetPile)
                res = false;
            
            // For Embankment the ground rises from Z0 to Z1, so Z0 must be strictly lower; for
            // Berm the order is reversed.
            if (Item.Type == NGLType.Embankment)
                res &= toCheck < Item.Z1;

            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("NaturalGroundLevelGlobalError"), "Z0", LanguageProvider.Get(_side.ToString())));

            return res;
        }

        public bool CheckZ1(double toCheck, List<string> errors = null)
        {
            if (!Item.UseZ1)
                return true;

            var res = CheckField(DataValueType.Z, toCheck);

            // The Berm ordering is checked here and the Embankment ordering in CheckZ0. A wrong
            // Embankment pair is therefore reported under Z0, and a wrong Berm pair under Z1.
            if (Item.Type == NGLType.Berm)
                res &= toCheck < Item.Z0;

            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("NaturalGroundLevelGlobalError"), "Z1", LanguageProvider.Get(_side.ToString())));


            return res;
        }

        public bool CheckA(double toCheck, List<string> errors = null)
        {
            if (!Item.UseA)
                return true;

            // Besides the NglA range, A must be strictly positive, so A = 0 fails.
            var res = CheckField(DataValueType.NglA, toCheck)
                && toCheck > 0;

            // In a HeadWallAndAnchorWall project an Embankment slope must fit within the distance
            // between the walls.
            if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall
                && Item.Type == NGLType.Embankment && toCheck > _scenario.DistanceBetweenWalls)
                res = false;

            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("NaturalGroundLevelGlobalError"), "a", LanguageProvider.Get(_side.ToString())));

            return res;
        }

        public bool CheckB(double toCheck, List<string> errors = null)
        {
            if (!Item.UseB)
                return true;

            // B must be strictly greater than A, so A = 2 with B = 2 fails; the wall-distance
            // limit matches the one in CheckA.
            var res = CheckField(DataValueType.NglB, toCheck)
                && toCheck > Item.A;

            if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall
                && Item.Type == NGLType.Embankment && toCheck > _scenario.DistanceBetweenWalls)
                res = false;

            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("NaturalGroundLevelGlobalError"), "b", LanguageProvider.Get(_side.ToString())));

            return res;
        }

        /// <summary>
        /// Starts from the NglBeta maximum in metric units, taken from the provider or from the
        /// default data when no provider is set. It then lowers that maximum to the smallest PhiK
        /// among the layers that have one. A maximum of 45 with layers at 30 and 35 gives 30.
        /// </summary>
        public double GetBetaMax()
        {
            ValidationData valid = null;
            if(_provider != null)
                valid = _provider.GetValidationData(DataValueType.NglBeta);
            else
                valid = ValidationData.DefaultValidationData;

            var max = valid.MaxValueDouble(UnitSystem.Metric);

            foreach (var item in _soil.SoilLayers)
                if (!double.IsNaN(item.PhiK))
                    max = Common.Utils.Utils.NoNaNMin(max, item.PhiK);

            return max;
        }

        public bool CheckBeta(double toCheck, List<string> errors = null)
        {
            if (!Item.UseBeta)
                return true;

            var res = CheckField(DataValueType.NglBeta, toCheck);
            // The limit is symmetric: with a limit of 30, both 30 and -30 pass, while 31 and -31
            // fail.
            var limit = GetBetaMax();

            // The ±limit bound applies only when the wall's soil layer is LayerInGuideSpace;
            // otherwise only the field range is checked.
            if (_wall.SoilLayer == SoiLayerType.LayerInGuideSpace)
                if (toCheck > limit || toCheck < -limit)
                    res = false;

            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("NaturalGroundLevelGlobalError"), "β", LanguageProvider.Get(_side.ToString())));

            return res;
        }

        public bool CheckDeltaA(double toCheck, List<string> errors = null)
        {
            // Δa is checked only under Eurocode7 and only on the front side; every other case
            // passes.
            if (_scenario.CalculationMethod != DraleliaCalculationMethod.Eurocode7 || _side == SideType.BackSide)
                return true;

            var res = CheckField(DataValueType.NglDeltaA, toCheck);
            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("NaturalGroundLevelGlobalError"), "Δa", LanguageProvider.Get(_side.ToString())));

            return res;
        }
    }
}
