namespace Business.Durability.Anchor
{
    /// <summary>
    /// Base for the Eurocode and eccentric anchoring cases. Each subclass decides from its case
    /// which parts are present.
    /// </summary>
    public abstract class AnchorCase : IAnchorCase
    {
        public abstract AnchorCalculationMethod AnchorCalculationMethod { get; }

        public abstract bool IsWalingPresent { get; }

        public abstract bool IsBoltPresent { get; }

        public abstract int NumberOfBolt { get; set; }

        public abstract bool IsSwivelPresent { get; }

        public abstract int NumberOfAnchor { get; set; }

        public int N { get; set; }
    }
}
