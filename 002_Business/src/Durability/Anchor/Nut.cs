/*
 * Nut data made of two values behind an interface; CopyFrom returns a new Nut with the same two
 * values.
 */
namespace Business.Durability.Anchor
{
    public interface INut
    {
        INut CopyFrom();
        
        double Dsg { get; set; }

        double E { get; set; }
    }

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
