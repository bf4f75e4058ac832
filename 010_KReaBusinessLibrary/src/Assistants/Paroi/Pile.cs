/*
 * Describes one pile section from a catalogue, with its dimensions, inertia, module and weight
 * held as Data values typed for display. Two static helpers turn a list of piles into an object
 * array of the piles and a matching array of display labels. Both keep the list order, so entry i
 * of the text array labels entry i of the value array. EI is derived from Inertia on each read.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public  class Pile
    {
        public int Id { get; set; }
        public int Serie { get; set; }
        public string NomSection { get; set; }
        public Data BSyst { get; set; }
        public Data Height { get; set; }
        public Data Inertia { get; set; }
        public Data Module { get; set; }
        public Data Weight { get; set; }
        public string Prod { get; set; }

        public Data EI
        {
            get
            {
                // Returns a new Data on each read. It is empty when Inertia is void; otherwise it
                // is Inertia scaled by the fixed factor 2.1, so an inertia of 100 gives 210.
                Data data = new Data("EI", EnumDataType.ProduitInertie, true);

                if (!DataHelper.IsNullOrVoid(Inertia))
                {
                    data.Value = Inertia.Value * 2.1d;
                }
                return data;
            }
        }

        /// <summary>
        /// Every Data member is created here so CopyFrom has objects to write into; Prod and
        /// NomSection start null.
        /// </summary>
        public Pile()
        {
            BSyst = new Data("Bsyst", EnumDataType.PetiteDistanceSansDecimale, false);
            Height = new Data("Height", EnumDataType.PetiteDistance1Decimale, false);
            Inertia = new Data("Inertia", EnumDataType.Inertie, false);
            Module = new Data("Module", EnumDataType.ModulePile, false);
            Weight = new Data("Weight", EnumDataType.PoidsPile, false);
        }

        /// <summary>
        /// The Data members are filled through their own CopyFrom instead of being replaced, so
        /// this pile keeps its own Data objects.
        /// </summary>
        public void CopyFrom(Pile source)
        {
            Id = source.Id;
            Serie = source.Serie;
            NomSection = source.NomSection;
            BSyst.CopyFrom(source.BSyst);
            Height.CopyFrom(source.Height);
            Inertia.CopyFrom(source.Inertia);
            Module.CopyFrom(source.Module);
            Weight.CopyFrom(source.Weight);
            Prod = source.Prod;
        }

        /// <summary>
        /// Puts each pile into an object array in list order; an empty list gives an empty array.
        /// </summary>
        public static System.Array GetPilesValuesFromList(List<Pile> list)
        {
            object[] tableauPile = new object[list.Count];

            int index = 0;

            foreach (Pile item in list)
            {
                tableauPile[index] = item;

                index++;
            }

            return tableauPile;
        }

        public static string[] GetPilesTextFromList(List<Pile> list)
        {
            string[] tableauNomsPiles = new string[list.Count];

            int index = 0;

            foreach (Pile item in list)
            {
                double value;
                // A purely numeric name is treated as a diameter and shown with its unit.
                // double.TryParse uses the current culture here.
                if (double.TryParse(item.NomSection, out value))
                {
                    Data displayValue = new Data("diameter", value, EnumDataType.PetiteDistanceSansDecimale, false);
                    tableauNomsPiles[index] = displayValue.DisplayValueAndUnit;
                }
                else
                {
                    // Names starting with Dia. that split on single spaces into exactly four parts
                    // are rebuilt with units from parts 1 and 3. For example, Dia. 610 x 12.5
                    // becomes the converted diameter and thickness joined by x. Any other name,
                    // including null, is copied unchanged.
                    if (item.NomSection != null && item.NomSection.StartsWith("Dia.", System.StringComparison.Ordinal))
                    {
                        string[] cutted = item.NomSection.Split(' ');
                        if (cutted.Length == 4)
                        {
                            double diameter;
                            bool diametreIsNumber = double.TryParse(cutted[1], out diameter);
                            double thickness;
                            bool thicknessIsNumber = double.TryParse(cutted[3], out thickness);

                            if (diametreIsNumber && thicknessIsNumber)
                            {
                                Data displayDiameter = new Data("diameter", diameter, EnumDataType.PetiteDistanceSansDecimale, false);
                                // In imperial units the thickness keeps one decimal; otherwise it
                                // uses the plain small-distance type.
                                Data displayThickness = new Data("thickness", thickness, Project.ActiveProject.ProjectOptions.UnitSystem == EnumUnitSystem.Imperial ? EnumDataType.PetiteDistance1Decimale : EnumDataType.PetiteDistance, false);
                                tableauNomsPiles[index] = "Dia. " + displayDiameter.DisplayValueAndUnit + " x " + displayThickness.DisplayValueAndUnit;
                            }
                            else
                            {
                                tableauNomsPiles[index] = item.NomSection;
                            }
                        }
                        else
                        {
                            tableauNomsPiles[index] = item.NomSection;
                        }
                    }
                    else
                    {
                        tableauNomsPiles[index] = item.NomSection;
                    }
                }

                index++;
            }

            return tableauNomsPiles;
        }
    }
}
