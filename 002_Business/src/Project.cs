namespace Business
{
    using Business.Dralelia;
    using Business.Dralelia.Interface;
    using Business.Durability;
    using Business.Durability.Interface;

    /// <summary>
    /// A project file: both modules' projects, each present from the start so that a reader can
    /// fill them.
    /// </summary>
    public class Project : IProject
    {
        public IDurabilityProject Durability { get; set; } = new DurabilityProject();

        public IDraleliaProject Dralelia { get; set; } = new DraleliaProject();
    }
}
