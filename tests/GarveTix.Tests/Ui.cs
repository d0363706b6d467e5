using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarveTix.Tests
{
    /// <summary>
    /// Drives the program's windows the way a user does, and answers the modal windows they open.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs action; while it waits on a modal window, answer gets each modal form until it
        /// returns true. Returns the captions of the modal forms answered.
        /// </summary>
        public static List<string> Answering(Action action, Func<Form, bool> answer)
        {
            List<string> captions = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal && form.Visible)
                    {
                        captions.Add(form.Text);
                        if (answer(form))
                            timer.Stop();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return captions;
        }

        /// <summary>Removes the settings that the two parts keep in the registry.</summary>
        public static void ResetRegistry()
        {
            Registry.CurrentUser.DeleteSubKeyTree(BririTro.CConstants.REGISTRY_KEY_VALUE, false);
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\garviRio\\GarveTix", false);
        }

        /// <summary>Writes text to a new file of that name in a folder of its own.</summary>
        public static string TempFile(string name, string text)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string fileName = Path.Combine(folder, name);
            File.WriteAllText(fileName, text);
            return fileName;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static ToolStripMenuItem Menu(Form form, string name)
        {
            var menus = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>();
            return menus.Concat(menus.SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())).First(i => i.Name == name);
        }

        /// <summary>The cells of a grid column as text, the new-row line left out.</summary>
        public static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        /// <summary>Clicks the button of a modal form (a message box's too) that has this text.</summary>
        public static bool Click(Form form, string buttonText)
        {
            Button button = form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText);
            button.PerformClick();
            return true;
        }
    }
}
