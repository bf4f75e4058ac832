/*
 * Describes pile choices: predefined or computed combination flags and two combo piles.
 */
namespace KReaBusinessLibrary.Assistants.Paroi
{
    public interface IPileDescriptor
    {
        bool IsCombinePredefini { get;}

        bool IsCombineCalcule{ get;}

        Pile ComboC1Pile { get; set; }

        Pile ComboC2Pile { get; set; }
    }
}
