// Stands in for the mshtml interop assembly (the IE renderer's document model, not served): the document's window
// that MainForm scrolls before saving through the IE control.
namespace mshtml
{
    public interface IHTMLWindow2 { void scrollTo(int x, int y); }
    public interface HTMLDocument { IHTMLWindow2 parentWindow { get; } }
}
