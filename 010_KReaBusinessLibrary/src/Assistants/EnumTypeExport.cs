/*
 * Export kinds: image, Excel or CSV buffers, or image and Excel files.
 */
namespace KReaBusinessLibrary.Assistants
{
    public enum EnumTypeExport
    {
        ImgBuffer = 0,
        ExcelBuffer,
        CsvBuffer,
        ImgFile,
        ExcelFile
    }
}
