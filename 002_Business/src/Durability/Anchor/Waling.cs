/*
 * Waling section data held in settable properties; CopyFrom returns a new Waling with all six
 * values.
 */
using Business.Durability.Interface;

namespace Business.Durability.Anchor
{
    public class Waling : IWaling {
        public string Name { get; set; }

        public double Wy { get; set; }

        public double A { get; set; }

        public double WidthFlange { get; set; }

        public double Height { get; set; }

        public double SPrime { get; set; }



        public IWaling CopyFrom() {
            return new Waling() { 
               Name=Name,
               Wy = Wy,
               A = A,
               WidthFlange = WidthFlange,
               Height = Height,
               SPrime=SPrime
            };
        }

    }
}
