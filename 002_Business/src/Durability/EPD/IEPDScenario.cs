/*
 * One EPD scenario with compare, retain and print flags, current and retained calculation types,
 * head wall parameters, a number and an error list.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using Common.Utils;
using System.Collections.Generic;

namespace Business.Durability.EPD
{
    public interface IEPDScenario
    {
        IEPDScenario CopyFrom();

        bool IsCompared { get; set; }

        bool IsRetained { get; set; }

        bool IsPrinted { get; set; }

        EPDCalculationType CalculationType { get; set; }

        EPDCalculationType RetainedCalculationType { get; set; }

        IEPDWallParameters HeadWallParameters { get; set; }
       
        bool AreWallParametersCommon { get; set; }
        
        /// <summary>
        /// Anchor wall parameters are requested with an IDurabilityScenario argument, while
        /// RealAnchorWallParameters is a separate get-only property that needs none.
        /// </summary>
        IEPDWallParameters AnchorWallParameters(IDurabilityScenario scenario);

        IEPDWallParameters RealAnchorWallParameters { get; }

        int Number { get; set; }

        List<string> Errors { get; set; }
    }
}
