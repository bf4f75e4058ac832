#region Usings

using Business.Durability;
using Business.Durability.Interface;

#endregion

namespace Providers.BusinessDataProvider.Durability
{
    /// <summary>
    /// Line 1 starts with zero buckling length and NaN levels, so its extent stays unset.
    /// </summary>
    public class BucklingLengthLineDataProvider : DataProvider<IBucklingLengthLine>
    {
        public override IBucklingLengthLine Get()
        {
            return new BucklingLengthLine
            {
                Number = 1,
                BucklingLength = 0,
                ZTop = double.NaN,
                ZBottom = double.NaN
            };
        }
    }
}
