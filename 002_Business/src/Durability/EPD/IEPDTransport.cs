/*
 * One transport entry holding a number, an id and a distance, with CopyFrom.
 */
using Common.Language;
using Common.Utils;
using System.Runtime.CompilerServices;

namespace Business.Durability.EPD
{
    public interface IEPDTransport
    {
        IEPDTransport CopyFrom();

        int Number { get; set; }

        int Id { get; set; }
        
        double Distance { get; set; }
    }
}
