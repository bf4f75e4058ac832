/*
 * Holds one pile series with a name, a picture and three id/text pairs. Its static helpers build,
 * from a list of series, an object array of the series and a matching array of their names, both
 * in list order.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class PileSerie
    {
        public int IdSerie { get; set; }
        public string Nom { get; set; }
        public string Picture { get; set; }

        public int C1Id { get; set; }
        public string C1Text { get; set; }

        public int C2Id { get; set; }
        public string C2Text { get; set; }

        public int CFId { get; set; }
        public string CFText { get; set; }

        public PileSerie()
        {

        }

        /// <summary>
        /// Copies all nine properties one by one from the source.
        /// </summary>
        public void CopyFrom(PileSerie source)
        {
            IdSerie = source.IdSerie;
            Nom = source.Nom;
            Picture = source.Picture;
            C1Id = source.C1Id;
            C1Text = source.C1Text;
            C2Id = source.C2Id;
            C2Text = source.C2Text;
            CFId = source.CFId;
            CFText = source.CFText;
        }

        /// <summary>
        /// An empty list gives an empty array; otherwise each series is placed at its list index.
        /// </summary>
        public static System.Array GetPilesSeriesValuesFromList(List<PileSerie> list)
        {
            object[] tableauNomsSeriesPiles = new object[list.Count];

            int index = 0;

            foreach (PileSerie item in list)
            {
                tableauNomsSeriesPiles[index] = item;

                index++;
            }

            return tableauNomsSeriesPiles;
        }

        /// <summary>
        /// Nom is the label for each series, so a null name gives a null entry at that index.
        /// </summary>
        public static string[] GetPilesSeriesTextFromList(List<PileSerie> list)
        {
            string[] tableauNomsSeriesPiles = new string[list.Count];

            int index = 0;

            foreach (PileSerie item in list)
            {
                tableauNomsSeriesPiles[index] = item.Nom;

                index++;
            }

            return tableauNomsSeriesPiles;
        }

        /// <summary>
        /// Names the main series level and two sub-series levels.
        /// </summary>
        public enum SerieLevel
        {
            MainSerie,
            SubSerie1,
            SubSerie2
        }
    }
}
