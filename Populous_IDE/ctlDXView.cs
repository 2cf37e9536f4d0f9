using System.Windows.Forms;

namespace Populous_IDE
{
    /// <summary>
    /// The control the 3D map view places and the renderer's device draws into
    /// </summary>
    public class ctlDXView : UserControl
    {
        /// <summary>
        /// Left and right turn the camera, so they reach the form's key handler instead of moving
        /// the focus
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }
    }
}
