/*
 * Validates a soil load with the checks inherited from SoilLoadsValidatable and replaces only the
 * messages reported for a bad q or z.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common;
using Common.Extensions;
using Common.Enums;
using Common.Language;
using Business.Interfaces;

namespace Business.Dralelia
{
    public class CaquotSoilLoadsValidatable : SoilLoadsValidatable
    {
        private readonly IDraleliaScenario _scenario;

        public CaquotSoilLoadsValidatable(ICaquotSoilLoads item, IDraleliaScenario scenario, IWall wall, INaturalGroundLevel groundLevel, ISheetPileProvider provider) : base(item, wall, groundLevel, provider)
        {
            _scenario = scenario;
        }

        /// <summary>
        /// Both messages use one localized template and differ only in the field name passed in.
        /// Neither of them names a depth.
        /// </summary>
        protected override string _qError
        {
            get { return string.Format(LanguageProvider.GetError("CaquotGlobalError"), ("q"));}
        }
        protected override string _zError
        {
            get { return string.Format(LanguageProvider.GetError("CaquotGlobalError"), ("z"));}
        }
    }
}
