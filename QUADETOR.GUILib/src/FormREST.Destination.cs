using System;

namespace QUADETOR.GUILib
{
    public partial class FormREST
    {
        /// <summary>The server and database names apply only to the database destination (index 0).</summary>
        private void cbDestination_SelectedIndexChanged(object sender, EventArgs e)
        {
            tServerName.Enabled = tDatabaseName.Enabled = cbDestination.SelectedIndex == 0;
        }
    }
}
