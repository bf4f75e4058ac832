using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Interface de base pour la lecture des lignes de paramétrages d'une action dans un phasage
    /// </summary>
    public interface IDataLineDescriptor
    {
        /// <summary>
        /// Keyword naming the action on this settings line.
        /// </summary>
        string MotCle { get; set; }
        /// <summary>
        /// Reads parameter numParam converted to the given data type.
        /// </summary>
        double ParametreValueConverted(int numParam, EnumDataType dataType);
        string Parametres(int index);
        string ParametresConcat();
    }
}
