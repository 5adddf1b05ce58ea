using Xamarin.Forms;

namespace ZensaVik.Controls
{
    /// <summary>
    /// The label Notices' card shows the notice text in.
    /// </summary>
    public class CustomLabel : Label
    {
    }
}
