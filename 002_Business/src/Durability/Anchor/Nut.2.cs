using Common.Enums;
using System.Runtime.CompilerServices;

namespace Business.Durability.Anchor
{
    /// <summary>
    /// Nut values, kept with the plate and copied along with it.
    /// </summary>
    public interface INut
    {
        INut CopyFrom();
        
        double Dsg { get; set; }

        double E { get; set; }
    }

    public class Nut : INut
    {
        public INut CopyFrom()
        {
            return new Nut()
            {
                Dsg = this.Dsg,
                E = this.E,
            };
        }

        public double Dsg { get; set; }

        public double E { get; set; }
    }
}
