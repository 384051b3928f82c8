// Stand-in for the DevExpress namespace DevExpress.Skins (not served by any registry): members as the project calls them.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins
{
    /// <summary>Named system colours of the (single, plain) skin.</summary>
    public class SkinColors
    {
        public Color this[string name]
        {
            get
            {
                switch (name)
                {
                    case "WindowText": return SystemColors.WindowText;
                    case "Window": return SystemColors.Window;
                    case "Control": return SystemColors.Control;
                    case "ControlText": return SystemColors.ControlText;
                    case "Highlight": return SystemColors.Highlight;
                    case "HighlightText": return SystemColors.HighlightText;
                    case "DisabledText": case "DisabledControl": return SystemColors.GrayText;
                    case "Critical": return Color.Red;
                    case "Warning": return Color.Orange;
                    case "Information": case "Question": return Color.RoyalBlue;
                    default: return Color.Empty;
                }
            }
        }
        public Color GetColor(string name) { return this[name]; }
    }

    public class SvgPaletteCollection
    {
        readonly SvgPalette normal = new SvgPalette();
        public SvgPalette this[ObjectState state] { get { return normal; } }
        public SvgPalette this[string name] { get { return normal; } }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; private set; }
        public SkinColors Colors { get; } = new SkinColors();
        public SvgPaletteCollection SvgPalettes { get; } = new SvgPaletteCollection();
        public SkinProperties Properties { get; } = new SkinProperties();
        /// <summary>
        /// Each lookup builds a new SkinElement, even for a name the skin does not define, whereas
        /// DevExpress returns the skin's stored element and null for an undefined name.
        /// </summary>
        public SkinElement this[string elementName] { get { return new SkinElement(elementName); } }
    }

    public class SkinProperties : Dictionary<string, object>
    {
        public Color GetColor(string name) { return Color.Empty; }
    }

    public class SkinElement
    {
        public SkinElement(string name) { ElementName = name; }
        public string ElementName { get; private set; }
        public SkinColors Color { get; } = new SkinColors();
    }

    public static class CommonSkins
    {
        public const string SkinGroupPanel = "GroupPanel";
        public const string SkinLabel = "Label";
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) { return new Skin(lookAndFeel?.ActiveSkinName ?? UserLookAndFeel.Default.SkinName); }
        public static Skin GetSkin(object provider) { return new Skin(UserLookAndFeel.Default.SkinName); }
    }

    public static class SkinManager
    {
        /// <summary>
        /// This is an empty body: form title bars are not skinned here, unlike DevExpress, which
        /// turns on skinned form borders with this call.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void EnableMdiFormSkins() { }
        public static string[] SkinNames { get { return new[] { UserLookAndFeel.Default.SkinName }; } }
        public static SkinManagerInstance Default { get; } = new SkinManagerInstance();
    }

    public class SkinManagerInstance
    {
        public void RegisterAssembly(System.Reflection.Assembly asm) { }
        public IEnumerable<SkinContainer> Skins { get { yield return new SkinContainer(UserLookAndFeel.Default.SkinName); } }
    }

    public class SkinContainer
    {
        public SkinContainer(string name) { SkinName = name; }
        public string SkinName { get; private set; }
    }
}
