/*
 * Header strip of 24 equal-width hour labels, 00:00 to 23:00.
 */
using System.Windows.Forms;

namespace Client.Panels.Sched
{
    public partial class PNL_TimeBase : UserControl
    {
        public PNL_TimeBase()
        {
            // Creates every label and panel; those fields are null until this runs.
            InitializeComponent();
        }

    }
}
