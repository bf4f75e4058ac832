/*
 * EPD results shown as a graph or a table.
 */
namespace Common.Enums
{

    public enum EPDResultDisplayType
    {
        Graph,

        Table
    }
}
