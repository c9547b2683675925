/*
 * Contract that builds a drawing element for a data item at a given DPI.
 */
namespace Rennevio.Mobile.UI.Templating
{
    public interface IDataTemplate
    {
        DrawingElement ApplyTemplate(object dataItem, Dpi dpi);
    }
}
