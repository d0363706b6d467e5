using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace TFConfig64
{
    public partial class TFConfig_form : Form
    {
        private Advanced_Form formAdvanced;
        private int maxLogFileSize;

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menustripMain;
        private System.Windows.Forms.Label labelTHardware;
        private System.Windows.Forms.Label labelActiveTAL;
        private System.Windows.Forms.ComboBox comboboxTHardware;
        private System.Windows.Forms.TextBox textboxActiveTAL;
        private System.Windows.Forms.Label labelLogDir;
        private System.Windows.Forms.Button buttonActiveTAL;
        private System.Windows.Forms.Button buttonEditTAL;
        private System.Windows.Forms.TextBox textboxLogDir;
        private System.Windows.Forms.Button buttonLogDir;
        private System.Windows.Forms.TextBox textboxMaxLogFileSize;
        private System.Windows.Forms.Label labelMaxLogFileSize;
        private System.Windows.Forms.CheckBox checkboxUnlimitedLogFileSize;
        private System.Windows.Forms.Label labelKB;
        private System.Windows.Forms.TextBox textboxLogLines;
        private System.Windows.Forms.Label labelLogLines;
        private System.Windows.Forms.Label labelLines;
        private System.Windows.Forms.CheckBox checkboxLogSRAudio;
        private System.Windows.Forms.CheckBox checkboxStartServiceAutomatic;
        private System.Windows.Forms.Button buttonAdvanced;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.ToolStripMenuItem tfconfigHelpToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;
        private System.ComponentModel.Container components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TFConfig_form));
            this.menustripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tfconfigHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelTHardware = new System.Windows.Forms.Label();
            this.labelActiveTAL = new System.Windows.Forms.Label();
            this.labelLogDir = new System.Windows.Forms.Label();
            this.labelMaxLogFileSize = new System.Windows.Forms.Label();
            this.labelKB = new System.Windows.Forms.Label();
            this.labelLogLines = new System.Windows.Forms.Label();
            this.comboboxTHardware = new System.Windows.Forms.ComboBox();
            this.textboxActiveTAL = new System.Windows.Forms.TextBox();
            this.buttonActiveTAL = new System.Windows.Forms.Button();
            this.buttonEditTAL = new System.Windows.Forms.Button();
            this.textboxLogDir = new System.Windows.Forms.TextBox();
            this.buttonLogDir = new System.Windows.Forms.Button();
            this.textboxMaxLogFileSize = new System.Windows.Forms.TextBox();
            this.checkboxUnlimitedLogFileSize = new System.Windows.Forms.CheckBox();
            this.textboxLogLines = new System.Windows.Forms.TextBox();
            this.labelLines = new System.Windows.Forms.Label();
            this.checkboxLogSRAudio = new System.Windows.Forms.CheckBox();
            this.checkboxStartServiceAutomatic = new System.Windows.Forms.CheckBox();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.menustripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menustripMain 
            // 
            this.menustripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menustripMain.Location = new System.Drawing.Point(0, 0);
            this.menustripMain.Name = "menustripMain";
            this.menustripMain.Size = new System.Drawing.Size(464, 24);
            this.menustripMain.TabIndex = 0;
            this.menustripMain.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem 
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem 
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem 
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tfconfigHelpToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // tfconfigHelpToolStripMenuItem 
            // 
            this.tfconfigHelpToolStripMenuItem.Name = "tfconfigHelpToolStripMenuItem";
            this.tfconfigHelpToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.tfconfigHelpToolStripMenuItem.Text = "TFConfig Help";
            this.tfconfigHelpToolStripMenuItem.Click += new System.EventHandler(this.tfconfigHelpToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem 
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // labelTHardware 
            // 
            this.labelTHardware.AutoSize = true;
            this.labelTHardware.Location = new System.Drawing.Point(12, 40);
            this.labelTHardware.Name = "labelTHardware";
            this.labelTHardware.Size = new System.Drawing.Size(106, 13);
            this.labelTHardware.TabIndex = 1;
            this.labelTHardware.Text = "Telephony Hardware";
            // 
            // labelActiveTAL 
            // 
            this.labelActiveTAL.AutoSize = true;
            this.labelActiveTAL.Location = new System.Drawing.Point(12, 72);
            this.labelActiveTAL.Name = "labelActiveTAL";
            this.labelActiveTAL.Size = new System.Drawing.Size(130, 13);
            this.labelActiveTAL.TabIndex = 2;
            this.labelActiveTAL.Text = "Active Application List File";
            // 
            // labelLogDir 
            // 
            this.labelLogDir.AutoSize = true;
            this.labelLogDir.Location = new System.Drawing.Point(12, 104);
            this.labelLogDir.Name = "labelLogDir";
            this.labelLogDir.Size = new System.Drawing.Size(110, 13);
            this.labelLogDir.TabIndex = 3;
            this.labelLogDir.Text = "Log Directory / Folder";
            // 
            // labelMaxLogFileSize 
            // 
            this.labelMaxLogFileSize.AutoSize = true;
            this.labelMaxLogFileSize.Location = new System.Drawing.Point(12, 136);
            this.labelMaxLogFileSize.Name = "labelMaxLogFileSize";
            this.labelMaxLogFileSize.Size = new System.Drawing.Size(114, 13);
            this.labelMaxLogFileSize.TabIndex = 4;
            this.labelMaxLogFileSize.Text = "Maximum Log File Size";
            // 
            // labelKB 
            // 
            this.labelKB.AutoSize = true;
            this.labelKB.Location = new System.Drawing.Point(214, 136);
            this.labelKB.Name = "labelKB";
            this.labelKB.Size = new System.Drawing.Size(21, 13);
            this.labelKB.TabIndex = 5;
            this.labelKB.Text = "KB";
            // 
            // labelLogLines 
            // 
            this.labelLogLines.AutoSize = true;
            this.labelLogLines.Location = new System.Drawing.Point(12, 166);
            this.labelLogLines.Name = "labelLogLines";
            this.labelLogLines.Size = new System.Drawing.Size(53, 13);
            this.labelLogLines.TabIndex = 6;
            this.labelLogLines.Text = "Log Lines";
            // 
            // comboboxTHardware 
            // 
            this.comboboxTHardware.FormattingEnabled = true;
            this.comboboxTHardware.Items.AddRange(new object[] {
                "Ai-Logix SmartWorks",
                "Dialogic",
                "Dialogic ISDN",
                "NMS Communications"});
            this.comboboxTHardware.Location = new System.Drawing.Point(148, 37);
            this.comboboxTHardware.MaxDropDownItems = 12;
            this.comboboxTHardware.Name = "comboboxTHardware";
            this.comboboxTHardware.Size = new System.Drawing.Size(152, 21);
            this.comboboxTHardware.TabIndex = 7;
            // 
            // textboxActiveTAL 
            // 
            this.textboxActiveTAL.Location = new System.Drawing.Point(148, 69);
            this.textboxActiveTAL.Name = "textboxActiveTAL";
            this.textboxActiveTAL.Size = new System.Drawing.Size(240, 20);
            this.textboxActiveTAL.TabIndex = 8;
            this.textboxActiveTAL.WordWrap = false;
            // 
            // buttonActiveTAL 
            // 
            this.buttonActiveTAL.Location = new System.Drawing.Point(394, 67);
            this.buttonActiveTAL.Name = "buttonActiveTAL";
            this.buttonActiveTAL.Size = new System.Drawing.Size(24, 23);
            this.buttonActiveTAL.TabIndex = 9;
            this.buttonActiveTAL.Text = "...";
            this.buttonActiveTAL.UseVisualStyleBackColor = true;
            this.buttonActiveTAL.Click += new System.EventHandler(this.buttonActiveTAL_Click);
            // 
            // buttonEditTAL 
            // 
            this.buttonEditTAL.Location = new System.Drawing.Point(424, 67);
            this.buttonEditTAL.Name = "buttonEditTAL";
            this.buttonEditTAL.Size = new System.Drawing.Size(34, 23);
            this.buttonEditTAL.TabIndex = 10;
            this.buttonEditTAL.Tag = "";
            this.buttonEditTAL.Text = "Edit";
            this.buttonEditTAL.UseVisualStyleBackColor = true;
            this.buttonEditTAL.Click += new System.EventHandler(this.buttonEditTAL_Click);
            // 
            // textboxLogDir 
            // 
            this.textboxLogDir.Location = new System.Drawing.Point(148, 101);
            this.textboxLogDir.Name = "textboxLogDir";
            this.textboxLogDir.Size = new System.Drawing.Size(240, 20);
            this.textboxLogDir.TabIndex = 11;
            this.textboxLogDir.WordWrap = false;
            // 
            // buttonLogDir 
            // 
            this.buttonLogDir.Location = new System.Drawing.Point(394, 99);
            this.buttonLogDir.Name = "buttonLogDir";
            this.buttonLogDir.Size = new System.Drawing.Size(24, 23);
            this.buttonLogDir.TabIndex = 12;
            this.buttonLogDir.Text = "...";
            this.buttonLogDir.UseVisualStyleBackColor = true;
            this.buttonLogDir.Click += new System.EventHandler(this.buttonLogDir_Click);
            // 
            // textboxMaxLogFileSize 
            // 
            this.textboxMaxLogFileSize.Location = new System.Drawing.Point(148, 133);
            this.textboxMaxLogFileSize.MaxLength = 10;
            this.textboxMaxLogFileSize.Name = "textboxMaxLogFileSize";
            this.textboxMaxLogFileSize.Size = new System.Drawing.Size(60, 20);
            this.textboxMaxLogFileSize.TabIndex = 13;
            this.textboxMaxLogFileSize.WordWrap = false;
            this.textboxMaxLogFileSize.Leave += new System.EventHandler(this.textboxMaxLogFileSize_Leave);
            // 
            // checkboxUnlimitedLogFileSize 
            // 
            this.checkboxUnlimitedLogFileSize.AutoSize = true;
            this.checkboxUnlimitedLogFileSize.Location = new System.Drawing.Point(256, 135);
            this.checkboxUnlimitedLogFileSize.Name = "checkboxUnlimitedLogFileSize";
            this.checkboxUnlimitedLogFileSize.Size = new System.Drawing.Size(132, 17);
            this.checkboxUnlimitedLogFileSize.TabIndex = 14;
            this.checkboxUnlimitedLogFileSize.Text = "Unlimited Log File Size";
            this.checkboxUnlimitedLogFileSize.UseVisualStyleBackColor = true;
            this.checkboxUnlimitedLogFileSize.CheckedChanged += new System.EventHandler(this.checkboxUnlimitedLogFileSize_CheckedChanged);
            // 
            // textboxLogLines 
            // 
            this.textboxLogLines.Location = new System.Drawing.Point(148, 163);
            this.textboxLogLines.MaxLength = 10;
            this.textboxLogLines.Name = "textboxLogLines";
            this.textboxLogLines.Size = new System.Drawing.Size(60, 20);
            this.textboxLogLines.TabIndex = 15;
            this.textboxLogLines.WordWrap = false;
            this.textboxLogLines.Leave += new System.EventHandler(this.textboxLogLines_Leave);
            // 
            // labelLines 
            // 
            this.labelLines.AutoSize = true;
            this.labelLines.Location = new System.Drawing.Point(214, 166);
            this.labelLines.Name = "labelLines";
            this.labelLines.Size = new System.Drawing.Size(28, 13);
            this.labelLines.TabIndex = 16;
            this.labelLines.Text = "lines";
            // 
            // checkboxLogSRAudio 
            // 
            this.checkboxLogSRAudio.AutoSize = true;
            this.checkboxLogSRAudio.Location = new System.Drawing.Point(15, 198);
            this.checkboxLogSRAudio.Name = "checkboxLogSRAudio";
            this.checkboxLogSRAudio.Size = new System.Drawing.Size(177, 17);
            this.checkboxLogSRAudio.TabIndex = 17;
            this.checkboxLogSRAudio.Text = "Save SR Audio to Log Directory";
            this.checkboxLogSRAudio.UseVisualStyleBackColor = true;
            // 
            // checkboxStartServiceAutomatic 
            // 
            this.checkboxStartServiceAutomatic.AutoSize = true;
            this.checkboxStartServiceAutomatic.Location = new System.Drawing.Point(15, 230);
            this.checkboxStartServiceAutomatic.Name = "checkboxStartServiceAutomatic";
            this.checkboxStartServiceAutomatic.Size = new System.Drawing.Size(198, 17);
            this.checkboxStartServiceAutomatic.TabIndex = 18;
            this.checkboxStartServiceAutomatic.Text = "Start GarveTix Service Automatically";
            this.checkboxStartServiceAutomatic.UseVisualStyleBackColor = true;
            // 
            // buttonAdvanced 
            // 
            this.buttonAdvanced.Location = new System.Drawing.Point(383, 209);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(75, 23);
            this.buttonAdvanced.TabIndex = 19;
            this.buttonAdvanced.Text = "Advanced...";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // buttonOK 
            // 
            this.buttonOK.Location = new System.Drawing.Point(300, 262);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 20;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel 
            // 
            this.buttonCancel.Location = new System.Drawing.Point(383, 262);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 21;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // dlgOpen 
            // 
            this.dlgOpen.Filter = "GarveTix LineList files (*.tal)|*.tal|All files (*.*)|*.*";
            this.dlgOpen.SupportMultiDottedExtensions = true;
            // 
            // dlgFolder 
            // 
            this.dlgFolder.RootFolder = Environment.SpecialFolder.MyComputer;
            // 
            // TFConfig_form 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 290);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonAdvanced);
            this.Controls.Add(this.checkboxStartServiceAutomatic);
            this.Controls.Add(this.checkboxLogSRAudio);
            this.Controls.Add(this.labelLines);
            this.Controls.Add(this.textboxLogLines);
            this.Controls.Add(this.checkboxUnlimitedLogFileSize);
            this.Controls.Add(this.textboxMaxLogFileSize);
            this.Controls.Add(this.buttonLogDir);
            this.Controls.Add(this.textboxLogDir);
            this.Controls.Add(this.buttonEditTAL);
            this.Controls.Add(this.buttonActiveTAL);
            this.Controls.Add(this.textboxActiveTAL);
            this.Controls.Add(this.comboboxTHardware);
            this.Controls.Add(this.labelLogLines);
            this.Controls.Add(this.labelKB);
            this.Controls.Add(this.labelMaxLogFileSize);
            this.Controls.Add(this.labelLogDir);
            this.Controls.Add(this.labelActiveTAL);
            this.Controls.Add(this.labelTHardware);
            this.Controls.Add(this.menustripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menustripMain;
            this.Name = "TFConfig_form";
            this.Text = "GarveTix Config";
            this.menustripMain.ResumeLayout(false);
            this.menustripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void buttonActiveTAL_Click(object sender, EventArgs e)
        {
            String sInitialDir = String.IsNullOrEmpty(this.textboxActiveTAL.Text) ? "" : Path.GetDirectoryName(this.textboxActiveTAL.Text);
            dlgOpen.FileName = "";
            dlgOpen.Title = "Open GarveTix Application List File";
            dlgOpen.Filter = "GarveTix Application List File (*.tal)|*.TAL|All Files (*.*)|*.*";
            dlgOpen.InitialDirectory = sInitialDir;
            if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textboxActiveTAL.Text = dlgOpen.FileName;
            }
        }

        private void buttonLogDir_Click(object sender, EventArgs e)
        {
            dlgFolder.SelectedPath = textboxLogDir.Text;
            dlgFolder.Description = "Select GarveTix Log Folder";
            if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textboxLogDir.Text = dlgFolder.SelectedPath;
            }
        }

        private void textboxMaxLogFileSize_Leave(object sender, EventArgs e)
        {
            if (int.TryParse(textboxMaxLogFileSize.Text, out maxLogFileSize))
            {
                if (maxLogFileSize > 0)
                {
                    textboxMaxLogFileSize.Text = Convert.ToString(maxLogFileSize);
                    return;
                }
            }
            MessageBox.Show("Value must a valid integer >= 0", "Maximum Log File Size", MessageBoxButtons.OK, MessageBoxIcon.Error);
            maxLogFileSize = 5000;
            textboxMaxLogFileSize.Text = Convert.ToString(5000);
            textboxMaxLogFileSize.Focus();
        }

        private void checkboxUnlimitedLogFileSize_CheckedChanged(object sender, EventArgs e)
        {
            textboxMaxLogFileSize.Enabled = (checkboxUnlimitedLogFileSize.Checked == false);
            if (checkboxUnlimitedLogFileSize.Checked)
                textboxMaxLogFileSize.Text = "Unlimited";
            else textboxMaxLogFileSize.Text = Convert.ToString(maxLogFileSize);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tfconfigHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String sHelpFile = Path.Combine(Application.StartupPath, BririTro.CConstants.HELP_FILE);
            if (File.Exists(sHelpFile))
                Help.ShowHelp(this, sHelpFile, HelpNavigator.Topic, BririTro.CConstants.HELP_TOPIC);
            else
                MessageBox.Show(BririTro.CConstants.HELP_ERR_MSG, BririTro.CConstants.HELP_ERR_MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("'About' form not available in this version of TFConfig.", "About GarveTix Config",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void buttonAdvanced_Click(object sender, EventArgs e)
        {
            formAdvanced.ShowDialog();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            WriteRegistry();
            this.Close();
        }
    }
}
