/*
 * A transport value with its own Id and an IdEpd, and labels in a string dictionary whose key
 * names are given on Languages.
 */
using Common.Language;
using Common.Utils;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Business.Durability.EPD
{
    public interface IEPDTransportLine
    {
        int Id { get; set; }

        int IdEpd { get; set; }
        
        double Value { get; set; }

        /// <summary>
        /// Key are in Dictionnary.One, Dictionnary.Two...
        /// </summary>
        IDictionary<string, string> Languages { get; set; }
    }
}
