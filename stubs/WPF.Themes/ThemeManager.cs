// Stand-in for WPF.Themes, which no registry serves: colour themes of its own, given to
// the application through the SystemColors brush keys of its resources.
using System.Windows;
using System.Windows.Media;

namespace WPF.Themes
{
    public static class ThemeManager
    {
        // Name, background and text colour of each theme.
        private static string[,] themes = new string[,]
        {
            { "ClassicGray", "#F0F0F0", "#000000" },
            { "OceanBlue", "#CFE3F5", "#0B2545" },
            { "ForestGreen", "#D8EBD3", "#1B3B1A" },
            { "DesertSand", "#F3E5C8", "#4A3520" },
            { "NightSky", "#1E2430", "#E6E9EF" },
            { "RoseGarden", "#F6DCE3", "#5A1A2E" },
            { "SteelGray", "#B8C0C8", "#1A1F24" },
            { "SunsetOrange", "#FCD9B8", "#5C2A06" },
            { "ArcticWhite", "#FFFFFF", "#202020" },
            { "LavenderMist", "#E4DDF4", "#2E2347" }
        };

        public static string[] GetThemes()
        {
            string[] names = new string[themes.GetLength(0)];
            for (int i = 0; i < names.Length; i++)
                names[i] = themes[i, 0];
            return names;
        }

        /// <summary>
        /// An unknown name changes nothing here, and only four SystemColors brush keys are set,
        /// whereas WPF.Themes applies the theme's own resource dictionary of styles.
        /// </summary>
        public static void ApplyTheme(Application application, string theme)
        {
            for (int i = 0; i < themes.GetLength(0); i++)
                if (themes[i, 0] == theme)
                {
                    Brush background = (Brush)new BrushConverter().ConvertFromString(themes[i, 1]);
                    Brush text = (Brush)new BrushConverter().ConvertFromString(themes[i, 2]);
                    application.Resources[SystemColors.WindowBrushKey] = background;
                    application.Resources[SystemColors.ControlBrushKey] = background;
                    application.Resources[SystemColors.WindowTextBrushKey] = text;
                    application.Resources[SystemColors.ControlTextBrushKey] = text;
                }
        }
    }
}
