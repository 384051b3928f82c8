using ENVIS.Model;

namespace QUADETOR.GUILib
{
    /// <summary>A plug-in marked as beta, shown and switched in the beta table like the built-in beta functions.</summary>
    public class BetaPluginRow : BetaRow
    {
        public PluginInfo Plugin;

        /// <summary>The row starts from the plug-in's own state (registry key Plugins), not from BetaFnc.</summary>
        public BetaPluginRow(PluginInfo plugin)
        {
            Plugin = plugin;
            Name = plugin.Name;
            Description = plugin.DescriptionLocalized;
            Use = plugin.CurrentRun ? State.CurrentRun : plugin.Enabled ? State.Enabled : State.Disabled;
        }

        /// <summary>Switches the plug-in as the row says and stores it (a plug-in for the current run only is stored as disabled).</summary>
        public void Save()
        {
            Plugin.Enabled = Use != State.Disabled;
            Plugin.CurrentRun = Use == State.CurrentRun;
            Plugin.SaveToReg();
        }
    }
}
