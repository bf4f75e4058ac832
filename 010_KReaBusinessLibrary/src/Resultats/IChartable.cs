/*
 * Lets a result set feed a chart. The caller picks a column of the ELS results and a start value,
 * then gets that column's data as jagged double arrays, its data type and whether it is per unit
 * area.
 */
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Resultats
{
    public interface IChartable
    {
        #region Accesseurs
        Data StartValue
        {
            get;
        }
        #endregion

        #region Méthodes
        double[][] GetDataDictionaryForchart(LigneResultatsELS.EnumColonnesResultats dataToReturn, Data startValue);
        EnumDataType GetColumnDataType(LigneResultatsELS.EnumColonnesResultats column);
        bool IsPerUnitArea(LigneResultatsELS.EnumColonnesResultats column);
        #endregion
    }
}
