// Stands in for WPF's System.Windows.Media.Animation.Animatable under Mono, for the tests: the
// base of MVVM Light's (System.Windows.Interactivity's) trigger actions, so that their types
// load. Nothing animates.
namespace System.Windows.Media.Animation
{
    public abstract class Animatable : Freezable
    {
        protected Animatable()
        {
        }
    }
}
