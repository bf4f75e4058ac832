namespace Business.Durability.Anchor
{
    /// <summary>
    /// Nut dimensions. CopyFrom returns an independent object.
    /// </summary>
    public class Nut : INut
    {
        public double Dsg
        {
            get; set;
        }

        public double E
        {
            get; set;
        }


        public INut CopyFrom() {
            return new Nut() { 
                Dsg = Dsg, 
                E = E
            };
        }
    }
}
