/*
 * Edits the GarveTix service settings, which are stored as registry values under
 * HKEY_LOCAL_MACHINE, and opens the line list editor on the active TAL file. The constructor
 * builds the Advanced dialog before ReadRegistry, because WriteRegistry later takes the monitor
 * ports from it. ReadRegistry fills the controls and the maxLogFileSize field, falling back to
 * defaults. WriteRegistry stores the values back, with check boxes written as 1 or 0 and numbers
 * as integers.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TFConfig64
{
    public partial class TFConfig_form : Form
    {
        /// <summary>
        /// The GarveTix service's settings, under HKEY_LOCAL_MACHINE, beside the key of the line
        /// list editor.
        /// </summary>
        internal const string REGISTRY_KEY_VALUE = "SOFTWARE\\garviRio\\GarveTix";

        public TFConfig_form()
        {
            InitializeComponent();
            formAdvanced = new Advanced_Form();
            ReadRegistry();
        }

        /// <summary>
        /// A missing key or value gives the defaults: 5000 KB, not unlimited, 5000 log lines and
        /// empty text.
        /// </summary>
        private void ReadRegistry()
        {
            int logLines = 5000;
            bool unlimited = false;
            maxLogFileSize = 5000;
            try
            {
                // OpenSubKey opens the key read-only and returns null when it is absent, which
                // leaves every default in place.
                RegistryKey registry_key = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY_VALUE);
                if (registry_key != null)
                {
                    comboboxTHardware.Text = (string)registry_key.GetValue("TelephonyHardware", "");
                    textboxActiveTAL.Text = (string)registry_key.GetValue("ActiveTAL", "");
                    textboxLogDir.Text = (string)registry_key.GetValue("LogDirectory", "");
                    // Each (int) cast expects a DWORD value. A value of another type throws, and
                    // the catch keeps whatever was read before it.
                    maxLogFileSize = (int)registry_key.GetValue("MaxLogFileSize", 5000);
                    unlimited = ((int)registry_key.GetValue("UnlimitedLogFileSize", 0) != 0);
                    logLines = (int)registry_key.GetValue("LogLines", 5000);
                    checkboxLogSRAudio.Checked = ((int)registry_key.GetValue("LogSRAudio", 0) != 0);
                    checkboxStartServiceAutomatic.Checked = ((int)registry_key.GetValue("StartServiceAutomatic", 0) != 0);
                    registry_key.Close();
                }
            }
            catch (Exception ex)
            {
                BririTro.Logger.log.Error("ReadRegistry exception is : " + ex.Message);
            }
            // Set outside the try, so these boxes always show either the stored values or the
            // defaults.
            textboxMaxLogFileSize.Text = Convert.ToString(maxLogFileSize);
            textboxLogLines.Text = Convert.ToString(logLines);
            checkboxUnlimitedLogFileSize.Checked = unlimited;
        }

        /// <summary>
        /// Stores the form's settings and the ports of the Advanced dialog.
        /// </summary>
        private void WriteRegistry()
        {
            try
            {
                int logLines;
                // If the text doesn't parse, TryParse leaves logLines at 0 and 0 is stored.
                int.TryParse(textboxLogLines.Text, out logLines);
                // CreateSubKey opens the key for writing, or creates it if it is missing. Writing
                // under HKEY_LOCAL_MACHINE needs administrator rights, and a refusal lands in the
                // catch.
                RegistryKey registry_key = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY_VALUE);
                registry_key.SetValue("TelephonyHardware", comboboxTHardware.Text);
                registry_key.SetValue("ActiveTAL", textboxActiveTAL.Text);
                registry_key.SetValue("LogDirectory", textboxLogDir.Text);
                registry_key.SetValue("MaxLogFileSize", maxLogFileSize);
                // Booleans are written as 1 or 0, matching the != 0 test in ReadRegistry.
                registry_key.SetValue("UnlimitedLogFileSize", checkboxUnlimitedLogFileSize.Checked ? 1 : 0);
                registry_key.SetValue("LogLines", logLines);
                registry_key.SetValue("LogSRAudio", checkboxLogSRAudio.Checked ? 1 : 0);
                registry_key.SetValue("StartServiceAutomatic", checkboxStartServiceAutomatic.Checked ? 1 : 0);
                registry_key.SetValue("MonitorPort", (int)formAdvanced.newMonitorPort);
                registry_key.SetValue("MonitorHTTPPort", (int)formAdvanced.newMonitorHTTPPort);
                registry_key.Close();
            }
            catch (Exception ex)
            {
                BririTro.Logger.log.Error("WriteRegistry exception is : " + ex.Message);
            }
        }

        private void textboxLogLines_Leave(object sender, EventArgs e)
        {
            int logLines;
            // Only positive integers are kept. TryParse accepts surrounding spaces, so " 12" is
            // rewritten as "12".
            if (int.TryParse(textboxLogLines.Text, out logLines))
            {
                if (logLines > 0)
                {
                    textboxLogLines.Text = Convert.ToString(logLines);
                    return;
                }
            }
            // Any other entry is replaced by the default 5000, and focus returns to the box.
            MessageBox.Show("Value must a valid integer >= 0", "Log Lines", MessageBoxButtons.OK, MessageBoxIcon.Error);
            textboxLogLines.Text = Convert.ToString(5000);
            textboxLogLines.Focus();
        }

        private void buttonEditTAL_Click(object sender, EventArgs e)
        {
            // The editor opens modally on the active TAL path and starts with no file when the
            // path is empty. The using block disposes it after it closes.
            using (BririTro.GarveTix_Line_List_Editor editor = new BririTro.GarveTix_Line_List_Editor(textboxActiveTAL.Text))
            {
                editor.ShowDialog(this);
            }
        }
    }
}
