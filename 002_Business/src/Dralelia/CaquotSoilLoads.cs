/*
 * Defines a soil load that adds nothing to SoilLoads, so CopyFrom is just a new instance that
 * CopyInto fills.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using Common.Extensions;
using Business.Shared.Validation;

namespace Business.Dralelia
{
    public class CaquotSoilLoads : SoilLoads, ICaquotSoilLoads
    {
        public ICaquotSoilLoads CopyFrom()
        {
            var caquotSoilLoads = new CaquotSoilLoads();
            CopyInto(caquotSoilLoads);
            return caquotSoilLoads;
        }
    }
}
