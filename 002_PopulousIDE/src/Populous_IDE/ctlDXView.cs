using System.Windows.Forms;

namespace Populous_IDE
{
    /// <summary>
    /// The control the 3D map view places and the renderer's device draws into
    /// </summary>
    public class ctlDXView : UserControl
    {
    }
}
