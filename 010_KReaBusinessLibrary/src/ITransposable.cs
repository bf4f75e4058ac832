/*
 * Objects applying Transpose with a reference value, as PointPressionsImposees does to its level.
 */
namespace KReaBusinessLibrary
{
    public interface ITransposable
    {
        void Transpose(double refValue);
    }
}
