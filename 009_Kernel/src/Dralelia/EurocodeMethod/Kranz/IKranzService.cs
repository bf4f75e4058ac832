using Business.Dralelia.Interface;

namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Adapter between the wall case and the Kranz calculation.
    /// </summary>
    public interface IKranzService
    {
        /// <summary>
        /// This service call Kranz API and returns the corresponding Kranz results
        /// </summary>
        IKranzResults GetKranzResults(IKranzInputParameters kranzInputParameters);
    }
}
