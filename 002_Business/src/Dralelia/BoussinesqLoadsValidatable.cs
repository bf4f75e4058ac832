using System.Collections.Generic;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common;
using Common.Extensions;
using Common.Enums;
using Common.Language;
using Business.Interfaces;

namespace Business.Dralelia
{
    /// <summary>
    /// Validates a Boussinesq load. It adds checks on A and L, plus a limit tied to the distance
    /// between walls for HeadWallAndAnchorWall projects.
    /// </summary>
    public class BoussinesqLoadsValidatable : SoilLoadsValidatable
    {
        private readonly IDraleliaScenario _scenario;
        private readonly WallDisplayType _wallType;

        public BoussinesqLoadsValidatable(IBoussinesqLoads item, IDraleliaScenario scenario, IWall wall, WallDisplayType wallType, 
            INaturalGroundLevel groundLevel, ISheetPileProvider provider) : base(item, wall, groundLevel, provider)
        {
            _scenario = scenario;
            _wallType = wallType;
        }

        private IBoussinesqLoads _boussinesqLoads 
        {
            get {return (Item as IBoussinesqLoads);}
        }

         /// <summary>
         /// The non-short-circuit &amp; runs every check, so all failing fields report a message.
         /// </summary>
         public override bool InternalValidated() 
         {
             return base.InternalValidated()
                 & CheckA(_boussinesqLoads.A, Errors)
                  & CheckL(_boussinesqLoads.L, Errors);
         }

         protected override string _qError
         {
             get { return string.Format(LanguageProvider.GetError("BoussinesqGlobalError"), ("q"), ((Item.Z).ToString("F2")).ToStrDepth(_scenario.ElevationDefinition)); }
         }

         protected override string _zError
         {
             get { return string.Format(LanguageProvider.GetError("BoussinesqZGlobalError")); }
         }

         public bool CheckA(double toCheck, List<string> errors = null)
         {
             bool valid = CheckField(Common.Enums.DataValueType.LoadsA, toCheck);

             // This applies only to a HeadWallAndAnchorWall project, and only when the load sits on
             // the side facing the other wall: a head wall's back or an anchor wall's front. A + L
             // must then fit within DistanceBetweenWalls. For example, A = 3 and L = 4 fail when the
             // distance is 6.
             if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall &&
                 ((_wallType == WallDisplayType.HeadWall && _boussinesqLoads.Side == SideType.BackSide) ||
                 (_wallType == WallDisplayType.AnchorWall && _boussinesqLoads.Side == SideType.FrontSide)))
             {
                 if (toCheck + _boussinesqLoads.L > _scenario.DistanceBetweenWalls)
                     valid = false;
             }

             // Zero is rejected even when the configured range allows it.
             if (toCheck == 0)
                 valid = false;

             if (!valid && errors != null)
                 errors.Add(string.Format(LanguageProvider.GetError("BoussinesqGlobalError"), ("a"), ((Item.Z).ToString("F2")).ToStrDepth(_scenario.ElevationDefinition)));
             return valid;
         }

         public bool CheckL(double toCheck, List<string> errors = null)
         {
             bool valid = CheckField(Common.Enums.DataValueType.LoadsL, toCheck);

             if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall &&
                 ((_wallType == WallDisplayType.HeadWall && _boussinesqLoads.Side == SideType.BackSide) ||
                 (_wallType == WallDisplayType.AnchorWall && _boussinesqLoads.Side == SideType.FrontSide)))
             {
                 // This mirrors CheckA. The same A + L sum is tested, so a failing pair reports
                 // both "a" and "l".
                 if (toCheck + _boussinesqLoads.A > _scenario.DistanceBetweenWalls)
                     valid = false;
             }

             // Zero length is rejected regardless of the range.
             if (toCheck == 0)
                 valid = false;
             if (!valid && errors != null)
                 errors.Add(string.Format(LanguageProvider.GetError("BoussinesqGlobalError"), ("l"), ((Item.Z).ToString("F2")).ToStrDepth(_scenario.ElevationDefinition)));
             return valid;
         }
    }
}
