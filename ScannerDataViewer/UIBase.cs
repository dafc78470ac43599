/*
 * Derives from the shared UIBase under the same name and adds only an empty constructor.
 */
using DortaTro.Scanner.DataDisplay;

namespace DortaTro.ScannerDataViewer
{
    class UIBase : DortaTro.Scanner.DataDisplay.UIBase
    {
		public UIBase()
        {
		}
	}
}
