/*
 * Represents a steel profile identified by its name. Its inertia is either imported or worked out
 * from two dimensions read out of the name. Static helpers build an object array of sections and a
 * matching array of names from a list, both in list order. Two sections are equal when their names
 * are equal.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class SteelSection
    {
        public string Nom { get; set; }

        public Data ImportedInertie { get; set; }

        /// <summary>
        /// An imported inertia is used first. Otherwise the name must be at least 22 characters
        /// long, with five-character display values at offsets 11 and 17; these are read as D and
        /// ep and passed to FormuleParoi.GetInertieFrom_D_ep. If either value cannot be read, the
        /// void imported value is returned.
        /// </summary>
        public Data Inertie
        {
            get
            {

            if (!DataHelper.IsNullOrVoid(ImportedInertie))
            {
                return ImportedInertie;
            }

            var d = new Data("D", EnumDataType.PetiteDistance, false);
            var ep = new Data("ep", EnumDataType.PetiteDistance, false);

            if (Nom.Length >= 22
                && d.TrySetValueFromDisplay(Nom.Substring(11, 5), out d)
                && ep.TrySetValueFromDisplay(Nom.Substring(17, 5), out ep))
            {
                return FormuleParoi.GetInertieFrom_D_ep(d, ep);
            }
            else
            {
                return ImportedInertie;
            }
            }
        }

        /// <summary>
        /// Nom starts empty so the length check in Inertie always has a string to test.
        /// </summary>
        public SteelSection()
        {
            Nom = string.Empty;
            ImportedInertie = new Data("I", EnumDataType.Inertie, false);
        }

        public void CopyFrom(SteelSection source)
        {
            Nom = source.Nom;
            ImportedInertie.CopyFrom(source.ImportedInertie);
        }

        public static System.Array GetSteelSectionsValuesFromList(List<SteelSection> list)
        {
            object[] tableauNomsProfils = new object[list.Count];

            int index = 0;

            foreach (SteelSection item in list)
            {
                tableauNomsProfils[index] = item;

                index++;
            }

            return tableauNomsProfils;
        }

        /// <summary>
        /// Only Nom is compared, so two sections with the same name but different imported inertia
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var objectToCompare = obj as SteelSection;
            if (objectToCompare == null)
            {
                return false;
            }

            return Nom == objectToCompare.Nom;
        }

        public static string[] GetSteelSectionsTextFromList(List<SteelSection> list)
        {
            string[] tableauNomsProfils = new string[list.Count];

            int index = 0;

            foreach (SteelSection item in list)
            {
                tableauNomsProfils[index] = item.Nom;

                index++;
            }

            return tableauNomsProfils;
        }
    }
}
