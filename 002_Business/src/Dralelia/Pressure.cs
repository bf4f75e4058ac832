/*
 * A pressure point with value U at level Z. Number is the id HydraulicCondition assigns, and
 * CopyFrom copies all three values.
 */
using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    public class Pressure : IPressure
    {
        public int Number { get; set; }
        public double Z { get; set; }
        public double U { get; set; }

        public IPressure CopyFrom()
        {
            return new Pressure()
            {
                Number = Number,
                Z = Z,
                U = U
            };
        }
    }
}
