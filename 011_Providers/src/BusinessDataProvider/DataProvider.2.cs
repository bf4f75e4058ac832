namespace Providers.BusinessDataProvider
{
    /// <summary>
    /// Base type for a provider that builds the default instance of T.
    /// </summary>
    public abstract class DataProvider<T> where T : class
    {
        public abstract T Get();
    }
}
