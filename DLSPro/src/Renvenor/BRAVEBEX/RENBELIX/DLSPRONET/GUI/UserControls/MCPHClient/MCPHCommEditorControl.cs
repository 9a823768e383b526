using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.MCPHClient
{
    /// <summary>
    /// Edits the fields of one MCPH communication device, a caption and an editable combo box a
    /// field: the serial port and baud rate, and whatever fields a derived editor adds.
    /// </summary>
    public abstract class MCPHCommEditorControl : UserControl
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        private readonly Dictionary<ComboBox, string> fieldNames = new Dictionary<ComboBox, string>();
        private MCPHComm mcphComm;
        private bool showing;

        protected MCPHCommEditorControl()
        {
            Controls.Add(table);
            AddField("Port", "m_strCommDeviceName", SerialPort.GetPortNames());
            AddField("Baud rate", "m_iBaudRate", "9600", "19200", "38400", "57600", "115200");
        }

        /// <summary>
        /// The device being edited; setting it shows its fields.
        /// </summary>
        public MCPHComm McphComm
        {
            get { return mcphComm; }
            set
            {
                mcphComm = value;
                showing = true;
                foreach (KeyValuePair<ComboBox, string> editor in fieldNames)
                {
                    editor.Key.Text = Convert.ToString(value.GetType().GetField(editor.Value).GetValue(value));
                }
                showing = false;
            }
        }

        protected void AddField(string caption, string fieldName, params string[] choices)
        {
            ComboBox box = new ComboBox { Dock = DockStyle.Fill };
            box.Items.AddRange(choices);
            box.TextChanged += Field_TextChanged;
            fieldNames.Add(box, fieldName);
            // Each field on a row of its own: the caption, then its box.
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(box, 1, row);
        }

        /// <summary>
        /// Raises the derived editor's change event for the field named.
        /// </summary>
        protected abstract void OnFieldChanged(string fieldName);

        private void Field_TextChanged(object sender, EventArgs e)
        {
            if (showing || mcphComm == null)
            {
                return;
            }
            ComboBox box = (ComboBox)sender;
            FieldInfo field = mcphComm.GetType().GetField(fieldNames[box]);
            try
            {
                field.SetValue(mcphComm, Convert.ChangeType(box.Text, field.FieldType));
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // A number still being typed keeps the last valid value.
                return;
            }
            OnFieldChanged(field.Name);
        }
    }
}
