/*
 * Gives a control a font, fore colour and back colour chosen by the role it plays, all taken from
 * the public static fields below, and can pass down through its child controls. Title and Header
 * set the title font and colour. The group role adds the group back colour. The gradient-end role
 * sets the standard font and the gradient back colour. The background roles set only the back
 * colour. Any other role gets the standard font and text colour. showEditor binds these same
 * fields to a PropertyGrid through ThemeSettings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// The program's colours and fonts, applied to a control by the role it plays.
    /// </summary>
    public static class ThemeManager
    {
        /// <summary>
        /// The roles a control can play in a window.
        /// </summary>
        public enum BasicThemeElements
        {
            /// <summary>
            /// Standard and every role down to Grid has no case of its own, so each takes the
            /// default branch: standard font and text colour.
            /// </summary>
            Standard,
            BasicText,
            LanguageStrings,
            MessageLabel,
            LabelStandardFont,
            NormalContainer,
            TextBox,
            TextBoxControls,
            UserInputData,
            CONTROLS,
            Grid,
            Title,
            Header,
            GroupPanelStyleBackground,
            FormBackColorGradientEnd,
            Panel,
            Dialog,
            DialogBox,
            ThemeForm,
            FormBgColor,
            GlobalBackground,
            BACKGROUND
        }

        /// <summary>
        /// Writable static fields rather than constants, so ThemeSettings can replace them. A Font
        /// set here is the one object that every themed control is given.
        /// </summary>
        public static Font StandardFont = new Font("Arial", 8.25F);
        public static Font TitleFont = new Font("Arial", 9.75F, FontStyle.Bold);
        public static Color TextColor = Color.Black;
        public static Color TitleColor = Color.Navy;
        public static Color BackgroundColor = Color.WhiteSmoke;
        public static Color GradientEndColor = Color.AliceBlue;
        public static Color GroupBackColor = Color.LightSteelBlue;

        /// <summary>
        /// Gives the control the colours and font of its role, and its children too when asked.
        /// </summary>
        public static void UpdateControlsTheme(Control control, BasicThemeElements element = BasicThemeElements.Standard, bool includeChildren = true)
        {
            // For example, a label given Title gets 9.75pt bold Arial in navy, while a label given
            // TextBox gets 8.25pt Arial in black.
            switch (element)
            {
                case BasicThemeElements.Title:
                case BasicThemeElements.Header:
                    control.Font = TitleFont;
                    control.ForeColor = TitleColor;
                    break;
                case BasicThemeElements.GroupPanelStyleBackground:
                    control.Font = TitleFont;
                    control.ForeColor = TitleColor;
                    control.BackColor = GroupBackColor;
                    break;
                case BasicThemeElements.FormBackColorGradientEnd:
                    control.Font = StandardFont;
                    control.BackColor = GradientEndColor;
                    break;
                case BasicThemeElements.Panel:
                case BasicThemeElements.Dialog:
                case BasicThemeElements.DialogBox:
                case BasicThemeElements.ThemeForm:
                case BasicThemeElements.FormBgColor:
                case BasicThemeElements.GlobalBackground:
                // The background roles leave font and fore colour as they were.
                case BasicThemeElements.BACKGROUND:
                    control.BackColor = BackgroundColor;
                    break;
                default:
                    control.Font = StandardFont;
                    control.ForeColor = TextColor;
                    break;
            }
            // Children are always themed as Standard, whatever the parent's role. For example,
            // labels inside a Title group get the standard font and text colour, not the title
            // font. The recursion reaches every level below.
            if (includeChildren)
            {
                foreach (Control child in control.Controls)
                {
                    UpdateControlsTheme(child, BasicThemeElements.Standard, true);
                }
            }
        }

        /// <summary>
        /// Shows the theme's colours and fonts to edit; windows themed later take the changes.
        /// </summary>
        public static void showEditor()
        {
            // ThemeSettings keeps nothing of its own, so an edit in the grid changes the static
            // fields at once. Show does not wait, so the editor stays open beside the program.
            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new ThemeSettings() };
            Form editor = new RENBELIXBaseForm { Text = "Theme", ClientSize = new Size(360, 320) };
            editor.Controls.Add(grid);
            editor.Show();
        }

        /// <summary>
        /// The theme's values as properties, for the editor.
        /// </summary>
        private class ThemeSettings
        {
            /// <summary>
            /// The property names are the labels the grid shows for each value.
            /// </summary>
            public Font Standard { get { return StandardFont; } set { StandardFont = value; } }
            public Font Title { get { return TitleFont; } set { TitleFont = value; } }
            public Color Text { get { return TextColor; } set { TextColor = value; } }
            public Color TitleText { get { return TitleColor; } set { TitleColor = value; } }
            public Color Background { get { return BackgroundColor; } set { BackgroundColor = value; } }
            public Color GradientEnd { get { return GradientEndColor; } set { GradientEndColor = value; } }
            public Color GroupBackground { get { return GroupBackColor; } set { GroupBackColor = value; } }
        }
    }
}
