using ENVIS.Model;

namespace QUADETOR.GUILib
{
    /// <summary>A plug-in marked as beta, shown and switched in the beta table like the built-in beta functions.</summary>
    public class BetaPluginRow : BetaRow
    {
        public PluginInfo Plugin;

        public BetaPluginRow(PluginInfo plugin) : base(plugin.Name, plugin.DescriptionLocalized)
        {
            Plugin = plugin;
        }
    }
}
