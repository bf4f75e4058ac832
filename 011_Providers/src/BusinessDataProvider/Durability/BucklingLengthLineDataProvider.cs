#region Usings

using Business.Durability;
using Business.Durability.Interface;

#endregion

namespace Providers.BusinessDataProvider.Durability
{
    /// <summary>
    /// Line 1 starts with zero buckling length and both levels at 0, an empty extent (UnitsNet
    /// holds no NaN, so the levels can't be left unset).
    /// </summary>
    public class BucklingLengthLineDataProvider : DataProvider<IBucklingLengthLine>
    {
        public override IBucklingLengthLine Get()
        {
            return new BucklingLengthLine
            {
                Number = 1,
                BucklingLength = 0,
                ZTop = 0,
                ZBottom = 0
            };
        }
    }
}
