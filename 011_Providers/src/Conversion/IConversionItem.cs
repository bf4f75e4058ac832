namespace Providers.Conversion
{
    /// <summary>
    /// A conversion item of one value type; callers cast it to the <see cref="ConversionItem{T}"/> of
    /// the value type they handle.
    /// </summary>
    public interface IConversionItem
    {
    }
}
