/*
 * Supplies the default EPD transport with a distance of 0, a constant not taken from the
 * validation data.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    public class EPDTransportDataProvider : DataProvider<IEPDTransport>
    {
        public override IEPDTransport Get()
        {
            return new EPDTransport {Distance = 0};
        }
    }
}
