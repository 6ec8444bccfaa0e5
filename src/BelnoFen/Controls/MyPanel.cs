using System.Windows.Forms;

namespace BelnoFen.Controls
{
    /// <summary>
    /// The panel that the lamp and home-offset windows lay their lamps, editors and labels on.
    /// </summary>
    public class MyPanel : Panel
    {
    }
}
