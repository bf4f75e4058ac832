namespace Business
{
    using Business.Durability.Interface;
    using Business.Dralelia.Interface;

    /// <summary>
    /// A project holds both a durability part and a Dralelia part.
    /// </summary>
    public interface IProject
    {
        IDurabilityProject Durability { get; set; }

        IDraleliaProject Dralelia { get; set; }
    }
}
