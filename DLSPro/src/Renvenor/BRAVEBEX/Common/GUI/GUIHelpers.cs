using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// Small helpers shared by the program's windows.
    /// </summary>
    public static class GUIHelpers
    {
        /// <summary>
        /// Set when the program closes; background threads wait on it and stop.
        /// </summary>
        public static readonly ManualResetEvent StopEvent = new ManualResetEvent(false);

        /// <summary>
        /// Where the main window was last placed, kept for the windows that open over it.
        /// </summary>
        public static Point MainFormLocation { get; set; }

        public static Size MainFormSize { get; set; }

        /// <summary>
        /// Logs that a feature was used, named by the caller or by the calling method.
        /// </summary>
        public static void FeatureUsageLog([CallerMemberName] string feature = "")
        {
            Log.Info("Feature used: " + feature);
        }

        /// <summary>
        /// Logs an exception with what the program was doing; also callable as ex.LogException(context).
        /// </summary>
        public static void LogException(this Exception ex, string context)
        {
            Log.Error("Error " + context, ex);
        }

        public static void LogException(string message)
        {
            Log.Error(message);
        }

        /// <summary>
        /// Opens the URL in the web browser through the shell. On Unix, where Mono's shell fails
        /// to start a URL, xdg-open is run with it instead.
        /// </summary>
        public static void OpenUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start(new ProcessStartInfo("xdg-open", url) { UseShellExecute = false });
            }
        }

        /// <summary>
        /// The width in pixels of the text in the font.
        /// </summary>
        public static int GetStringWidth(string text, Font font)
        {
            return TextRenderer.MeasureText(text ?? "", font).Width;
        }

        /// <summary>
        /// Sizes the control to its text.
        /// </summary>
        public static void AutoSizeControl(Control control)
        {
            Size size = TextRenderer.MeasureText(control.Text ?? "", control.Font);
            control.Size = new Size(size.Width + control.Padding.Horizontal + 4, size.Height + control.Padding.Vertical);
        }

        /// <summary>
        /// The bottom edge of the lowest visible child of the control, the top of its display area
        /// (below a panel's caption) when it has none.
        /// </summary>
        public static int FindLowestControl(Control parent)
        {
            int lowest = parent.DisplayRectangle.Top;
            foreach (Control child in parent.Controls)
            {
                if (child.Visible)
                {
                    lowest = Math.Max(lowest, child.Bottom);
                }
            }
            return lowest;
        }

        /// <summary>
        /// The menu texts with an access key each ("&amp;" before a letter), no two alike where the
        /// letters allow, in the same order.
        /// </summary>
        public static ArrayList CreateHotkeys(ArrayList texts)
        {
            ArrayList result = new ArrayList();
            HashSet<char> used = new HashSet<char>();
            foreach (object item in texts)
            {
                string text = item.ToString().Replace("&", "");
                int index = text.Length;
                for (int i = text.Length - 1; i >= 0; i--)
                {
                    if (char.IsLetterOrDigit(text[i]) && !used.Contains(char.ToUpperInvariant(text[i])))
                    {
                        index = i;
                    }
                }
                if (index < text.Length)
                {
                    used.Add(char.ToUpperInvariant(text[index]));
                    text = text.Insert(index, "&");
                }
                result.Add(text);
            }
            return result;
        }

        /// <summary>
        /// Writes the table, with its schema, as XML to the file.
        /// </summary>
        public static void SaveExportedTable(DataTable table, string path)
        {
            if (string.IsNullOrEmpty(table.TableName))
            {
                table.TableName = "Table";
            }
            table.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Copies the program's log files into this machine's folder under the shared folder that
        /// ServerClientLogFileSharedPath names; unless silent, says where they went.
        /// </summary>
        public static void CopyLogFileToServer(bool silent)
        {
            string sharedPath = ConfigurationManager.AppSettings["ServerClientLogFileSharedPath"];
            if (string.IsNullOrEmpty(sharedPath))
            {
                throw new ConfigurationErrorsException("ServerClientLogFileSharedPath is not set");
            }
            string target = Path.Combine(sharedPath, Environment.MachineName);
            Directory.CreateDirectory(target);
            string logFile = Log.LogFile;
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(logFile), Path.GetFileNameWithoutExtension(logFile) + "*" + Path.GetExtension(logFile)))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            if (!silent)
            {
                RENBELIXMessageBox.Show("The log files were copied to " + target, -1, DialogResult.OK);
            }
        }

        /// <summary>
        /// Places and sizes the window as the operator left it, from the preferences
        /// keyPrefix + Left, Top, Width and Height; a value never saved leaves the window as it is.
        /// </summary>
        public static void GetWindowSizePostitionFromPreferences(Form form, string keyPrefix, string userIdentity)
        {
            object left = Preference.Get(keyPrefix + "Left", typeof(int), userIdentity);
            object top = Preference.Get(keyPrefix + "Top", typeof(int), userIdentity);
            object width = Preference.Get(keyPrefix + "Width", typeof(int), userIdentity);
            object height = Preference.Get(keyPrefix + "Height", typeof(int), userIdentity);

            if (left != null && top != null)
            {
                form.Location = new Point((int)left, (int)top);
            }
            if (width != null && height != null)
            {
                form.Size = new Size((int)width, (int)height);
            }
        }

        /// <summary>
        /// Saves the window's place and size for the operator under keyPrefix + Left, Top, Width
        /// and Height.
        /// </summary>
        public static void SetWindowSizePostitionToPreferences(Form form, string keyPrefix, string userIdentity)
        {
            Preference.Set(keyPrefix + "Left", form.Left, userIdentity);
            Preference.Set(keyPrefix + "Top", form.Top, userIdentity);
            Preference.Set(keyPrefix + "Width", form.Width, userIdentity);
            Preference.Set(keyPrefix + "Height", form.Height, userIdentity);
        }
    }
}
