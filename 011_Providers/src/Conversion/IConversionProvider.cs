/*
 * Declares a lookup of the conversion item for one data value type.
 */
using Common.Enums;

namespace Providers.Conversion
{
    public interface IConversionProvider
    {
        IConversionItem Get(DataValueType value);
    }
}
