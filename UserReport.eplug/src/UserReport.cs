/*
 * Declares a beta plugin whose English and German menu entries and descriptions come from
 * attributes, adding no behavior beyond its base class.
 */
using ENVIS.Model;
using static ENVIS.Model.PluginCollection;

namespace UserReport.eplug
{
    [PluginID(1)]
    [PluginDesc("Create Repx", "Create new user report design (RepX)")]
    [PluginDesc("de", "Repx erstellen", "Neues Benutzerberichtsdesign erstellen (RepX)")]
    [PluginMenu("Create Repx")]
    [PluginMenu("de", "Repx erstellen")]
    [PluginBeta()]
    public class UserReport : NULLPLUGIN
    {
        public UserReport()
        {
        }

    }
}
