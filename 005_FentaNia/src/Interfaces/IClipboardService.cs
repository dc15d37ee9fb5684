/*
 * Contract for putting text on a clipboard and reading it back.
 */
namespace FentaNia.Interfaces
{
    public interface IClipboardService
    {
        void CopyToClipboard(string text);
        string PasteFromClipboard();
    }
}
