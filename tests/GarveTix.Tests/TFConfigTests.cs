/*
 * Checks the service settings form by driving its boxes, check boxes and buttons, then reading the
 * values back in a fresh form or straight from the registry. Settings written with OK land in a
 * machine-wide registry key, so a second form shows them. The Advanced dialog holds the two
 * monitor ports and keeps or replaces each one on its own. Numeric boxes are checked when focus
 * leaves them, so tests focus a box before typing into it; the Edit and Help buttons open the
 * line-list editor or report a missing help file.
 */
using System;
using System.Windows.Forms;
using BririTro;
using Microsoft.Win32;
using TFConfig64;
using Xunit;

namespace GarveTix.Tests
{
    public class TFConfigTests
    {
        public TFConfigTests()
        {
            Ui.ResetRegistry();
        }

        static void Click(Form form, string button)
        {
            Ui.Find<Button>(form, button).PerformClick();
        }

        /// <summary>Opens the Advanced dialog, sets the two ports and clicks a button.</summary>
        static void Advanced(TFConfig_form form, string port, string httpPort, string button)
        {
            Ui.Answering(() => Click(form, "buttonAdvanced"), dialog =>
            {
                Ui.Find<TextBox>(dialog, "textboxMonitorPort").Text = port;
                Ui.Find<TextBox>(dialog, "textboxMonitorHTTPPort").Text = httpPort;
                return Ui.Click(dialog, button);
            });
        }

        /// <summary>
        /// Reads both ports by opening Advanced and cancelling it, so reading never changes the
        /// stored values.
        /// </summary>
        static string[] Ports(TFConfig_form form)
        {
            string[] ports = null;
            Ui.Answering(() => Click(form, "buttonAdvanced"), dialog =>
            {
                ports = new[] { dialog.Controls["textboxMonitorPort"].Text, dialog.Controls["textboxMonitorHTTPPort"].Text };
                return Ui.Click(dialog, "Cancel");
            });
            return ports;
        }

        [Fact]
        public void SettingsSavedWithOKAreShownByTheNextWindow()
        {
            using (TFConfig_form form = new TFConfig_form())
            {
                form.Show();
                // A new form is expected to show 5000 for the maximum log size and 5050 and 5051
                // for the ports.
                Assert.Equal("5000", form.Controls["textboxMaxLogFileSize"].Text);
                Assert.Equal(new[] { "5050", "5051" }, Ports(form));
                form.Controls["comboboxTHardware"].Text = "Dialogic";
                form.Controls["textboxActiveTAL"].Text = "/srv/garvetix/lines.tal";
                form.Controls["textboxLogDir"].Text = "/var/log/garvetix";
                // Each numeric box gets focus before its text is set. Moving on to the next box
                // then runs its leave check on the new value, as in the log-lines test.
                form.Controls["textboxMaxLogFileSize"].Focus();
                form.Controls["textboxMaxLogFileSize"].Text = "1234";
                form.Controls["textboxLogLines"].Focus();
                form.Controls["textboxLogLines"].Text = "300";
                Ui.Find<CheckBox>(form, "checkboxUnlimitedLogFileSize").Checked = true;
                Ui.Find<CheckBox>(form, "checkboxStartServiceAutomatic").Checked = true;
                Advanced(form, "6000", "6001", "OK");
                // OK both stores the settings and hides the form.
                Click(form, "buttonOK");
                Assert.False(form.Visible);
            }
            using (TFConfig_form form = new TFConfig_form())
            {
                form.Show();
                Assert.Equal("Dialogic", form.Controls["comboboxTHardware"].Text);
                Assert.Equal("/srv/garvetix/lines.tal", form.Controls["textboxActiveTAL"].Text);
                Assert.Equal("/var/log/garvetix", form.Controls["textboxLogDir"].Text);
                // With unlimited size stored, the box shows Unlimited. Unchecking it brings back
                // 1234, so the typed size was kept alongside the flag.
                Assert.Equal("Unlimited", form.Controls["textboxMaxLogFileSize"].Text);
                Assert.Equal("300", form.Controls["textboxLogLines"].Text);
                // Nothing touched the audio check box, so it must stay unchecked.
                Assert.False(Ui.Find<CheckBox>(form, "checkboxLogSRAudio").Checked);
                Assert.True(Ui.Find<CheckBox>(form, "checkboxStartServiceAutomatic").Checked);
                Assert.Equal(new[] { "6000", "6001" }, Ports(form));
                Ui.Find<CheckBox>(form, "checkboxUnlimitedLogFileSize").Checked = false;
                Assert.Equal("1234", form.Controls["textboxMaxLogFileSize"].Text);
            }
        }

        /// <summary>
        /// Reads both ports straight from the machine key the form writes; they come back as boxed
        /// ints.
        /// </summary>
        static object[] StoredPorts()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\garviRio\\GarveTix");
            return new[] { key.GetValue("MonitorPort"), key.GetValue("MonitorHTTPPort") };
        }

        [Fact]
        public void AdvancedDialogKeepsTheStoredPortsOnCancelAndOnUnreadableText()
        {
            // Seeding the key with integer values shows the form starts from what is stored, not
            // from its defaults.
            RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\garviRio\\GarveTix");
            key.SetValue("MonitorPort", 6000);
            key.SetValue("MonitorHTTPPort", 6001);
            key.Close();
            using (TFConfig_form form = new TFConfig_form())
            {
                form.Show();
                // Cancel in Advanced followed by OK on the form must leave both stored ports as
                // seeded.
                Advanced(form, "7000", "7001", "Cancel");
                Click(form, "buttonOK");
            }
            Assert.Equal(new object[] { 6000, 6001 }, StoredPorts());
            using (TFConfig_form form = new TFConfig_form())
            {
                form.Show();
                // Each port is parsed on its own: 7000 is stored, while the unreadable HTTP port
                // keeps 6001.
                Advanced(form, "7000", "port", "OK");
                Click(form, "buttonOK");
            }
            Assert.Equal(new object[] { 7000, 6001 }, StoredPorts());
        }

        [Fact]
        public void NonNumericLogLinesAreReplacedWhenTheBoxIsLeft()
        {
            using (TFConfig_form form = new TFConfig_form())
            {
                form.Show();
                form.Controls["textboxLogLines"].Focus();
                form.Controls["textboxLogLines"].Text = "many";

                // Moving focus away from the box must raise a Log Lines message and put 5000 back.
                var captions = Ui.Answering(() => form.Controls["textboxLogDir"].Focus(), box => Ui.Click(box, "OK"));

                Assert.Equal(new[] { "Log Lines" }, captions);
                Assert.Equal("5000", form.Controls["textboxLogLines"].Text);
            }
        }

        [Fact]
        public void EditOpensTheEditorOnTheActiveFile()
        {
            // A one-line file at version 004, so the editor opened by Edit has a single name to
            // read.
            string fileName = Ui.TempFile("apps.tal", "TAL Version: 004\n1001\t-ZA\tPump1\tpump.exe\tsip0\t3\tY\tY\tN\t5001\n");
            string[] names = null;
            using (TFConfig_form form = new TFConfig_form())
            {
                form.Show();
                form.Controls["textboxActiveTAL"].Text = fileName;
                // The editor appears while the Edit click is handled. Its names are read and it is
                // closed inside the lambda, and names is checked only after the form is disposed.
                Ui.Answering(() => Click(form, "buttonEditTAL"), editor =>
                {
                    names = Ui.Column(Ui.Find<DataGridView>(editor, "gridViewAppList"), 0);
                    editor.Close();
                    return true;
                });
            }
            Assert.Equal(new[] { "Pump1" }, names);
        }

        [Fact]
        public void HelpWithoutTheHelpFileSaysSo()
        {
            using (TFConfig_form form = new TFConfig_form())
            {
                // Help is tried without showing the form. With no help file present, it must raise
                // the help error box.
                var captions = Ui.Answering(() => Ui.Menu(form, "tfconfigHelpToolStripMenuItem").PerformClick(), box => Ui.Click(box, "OK"));
                Assert.Equal(new[] { CConstants.HELP_ERR_MSG_CAPTION }, captions);
            }
        }
    }
}
