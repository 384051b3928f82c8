/*
 * Builds the panel's controls first, then Translate sets their texts.
 */
namespace QUADETOR.GUILib
{
    public partial class ArcLoopPanel
    {
        public ArcLoopPanel()
        {
            InitializeComponent();
            Translate();
        }
    }
}
