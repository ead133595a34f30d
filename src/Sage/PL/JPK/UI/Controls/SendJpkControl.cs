using System.Windows.Forms;

namespace Sage.PL.JPK.UI.Controls
{
    /// <summary>
    /// The send screen's control that the host's view holds.
    /// </summary>
    public class SendJpkControl : UserControl
    {
    }
}
