/*
 * Holds one safety factor, which the parameterless constructor leaves at 0.
 */
namespace Business.Durability.Anchor
{
    public class WalingSfFactor : IWalingSfFactor
    {
        public WalingSfFactor()
        {
            
        }
        public WalingSfFactor(double sf)
        {
            this.Sf = sf;
        }
        public double Sf
        {
            get;
            set;
        }
    }
}
