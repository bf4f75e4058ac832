/*
 * Carries a language string through the messenger; unlike the other messages it does not derive
 * from MessageBase, and ToString returns a fixed label.
 */
namespace ViewModels.Messages
{
   public class OnChangeLanguageMessage
    {
        public string Language { get; }

        // =====================================================
        // Constructor
        // =====================================================
        public OnChangeLanguageMessage( string language)
        {
            Language = language;
        }

        public override string ToString()
        {
            return "OnChangeLanguage";
        }
    }
}
