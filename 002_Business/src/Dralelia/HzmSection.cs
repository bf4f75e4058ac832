/*
 * Holds a section name; CopyFrom returns a new instance with the same Name.
 */
using Business.Shared.Interface;


namespace Business.Dralelia
{
    public class HzmSection : IHzmSection
    {
        public string Name { get; set; }

        public IHzmSection CopyFrom()
        {
            return new HzmSection { Name = Name };
        }
    }
}
