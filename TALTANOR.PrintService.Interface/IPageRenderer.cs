using System.Drawing;

namespace TALTANOR.PrintService.Interface
{
    /// <summary>
    /// Draws one printed page into the area the print service gives it.
    /// </summary>
    public interface IPageRenderer
    {
        bool UseScaling { get; }
        Rectangle ImageSize { get; }
        void Draw(Graphics graphics, Rectangle area);
    }
}
