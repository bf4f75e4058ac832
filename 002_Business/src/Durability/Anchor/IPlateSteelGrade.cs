/*
 * Read-only plate steel grade; Plate.Fy and Swivel.Fy call GetFy with Ta and Tsp.
 */
namespace Business.Durability.Anchor
{
    public interface IPlateSteelGrade
    {
        string Name { get; }

        int Id { get; }

        double GetFy(double t);

        bool IsTaOk(double t);

        double MaxTa { get; }

        double MinTa { get; }

        double MaxFy { get; }
    }
}
