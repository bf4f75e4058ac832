using System;
using System.Collections.Generic;
using System.Windows.Media;
using Common.Enums;
using Common.Language;

namespace Business.Durability.EPD
{
    /// <summary>
    /// Summary of one scenario, with the colour used to draw it.
    /// </summary>
    public interface IEPDResultSynthesis
    {
        IEPDResultSynthesis CopyFrom();

        /// <summary>
        /// Employment Type
        /// </summary>
        int IdType { get; set; }

        Brush Color { get; set; }

        int ScenarioNumber { get; set; }

        /// <summary>
        /// Lines contained in excel spreadsheet (clean data)
        /// </summary>
        List<IEPDLineSynthesis> Lines { get; set; }
    }
}
