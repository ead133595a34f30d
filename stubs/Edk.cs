// Stand-in for the declarations library (EDK): its activation, which grants nothing, and the
// declaration view model and control that the module only keeps in roots.
namespace Sage.PL.EDK.Activation
{
    public class EdkActivation
    {
    }
}

namespace Sage.PL.EDK.UI.ViewModels
{
    public class DeclarationViewModel
    {
    }
}

namespace Sage.PL.EDK.UI.Controls
{
    public class DeclarationControl : System.Windows.Forms.UserControl
    {
    }
}
