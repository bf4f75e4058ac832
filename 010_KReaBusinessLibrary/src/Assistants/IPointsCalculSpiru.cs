
namespace KReaBusinessLibrary.Assistants
{
    /// <summary>
    /// Redéfinir cette interface pour passer différents types de données et leurs noms aux assistants SPIRU et SPECTRE
    /// </summary>
    public interface IPointsCalculSpiru
    {
        DonneesInitiales.Soil Soil
        {
            get;
            set;
        }

        string Name { get; }

        string Zt { get; }

        string Y { get; }

        string Yd { get; }

        string C { get; }

        string Phi { get; }

        string DeltaPa { get; }

        string DeltaPb { get; }

        int NbPoints { get; set; }
    }
}
