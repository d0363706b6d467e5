/*
 * Hosts a grid of application rows and routes every file action through a CRallaNiaEditor, which
 * loads, validates, replicates and saves the rows and holds the current file name and window
 * geometry. The constructor restores geometry and the recent-file list from the registry, then
 * opens a file if one is given. Closing writes the geometry and list back. The gridChanged flag is
 * the shared dirty state: grid edits, row deletions and replications set it, and a successful open
 * or save clears it. Opening and closing both call FileSaveChanges first when the flag is set, and
 * a false answer stops the action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace BririTro
{
    /// <summary>
    /// The GarveTix Line List editor window: a grid of applications that CRallaNiaEditor loads,
    /// checks, replicates and saves.
    /// </summary>
    public class GarveTix_Line_List_Editor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every file action below calls into this object with the grid. It also holds the window
        /// geometry and the MRU limit.
        /// </summary>
        private CRallaNiaEditor editor;
        /// <summary>
        /// Recent file paths, newest first. After an open the list is never longer than
        /// editor.MRUListCount. It is filled from the registry and saved back to it.
        /// </summary>
        private List<string> recentFiles;
        /// <summary>
        /// Dirty flag for the grid. It is false at construction, so a file passed to the
        /// constructor opens without a save prompt.
        /// </summary>
        private bool gridChanged;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replicateRowToolStripMenuItem;
        private System.Windows.Forms.DataGridView gridViewAppList;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFileName;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnProtocol;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRestartCount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnNoLimit;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnLogOutput;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnAppendToFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP7;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP8;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnP9;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public GarveTix_Line_List_Editor(string fileName)
        {
            InitializeComponent();
            editor = new CRallaNiaEditor();
            recentFiles = new List<string>();
            // Fills recentFiles and the stored geometry before anything below reads them.
            editor.LoadFromRegistry(CConstants.REGISTRY_KEY_VALUE, recentFiles, gridViewAppList);
            // A stored value of zero or less counts as none, so the designer size is kept.
            if (editor.AppHeight > 0)
                this.Height = editor.AppHeight;
            if (editor.AppWidth > 0)
                this.Width = editor.AppWidth;
            // StartPosition must be Manual or the form ignores Top and Left when it is shown. A
            // stored coordinate of exactly 0 is treated as unset.
            if (editor.AppTop > 0)
            {
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                this.Top = editor.AppTop;
            }
            if (editor.AppLeft > 0)
            {
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                this.Left = editor.AppLeft;
            }
            // Built here as well as in OpenFile, so the list shows even when no file is given or
            // the load fails.
            UpdateRecentFilesMenu();
            if (!String.IsNullOrEmpty(fileName))
                OpenFile(fileName);
            UpdateTitle();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replicateRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewAppList = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnProtocol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnRestartCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnNoLimit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnLogOutput = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnAppendToFile = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnP9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAppList)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(OpenToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(SaveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(SaveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(ExitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.replicateRowToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // replicateRowToolStripMenuItem
            // 
            this.replicateRowToolStripMenuItem.Name = "replicateRowToolStripMenuItem";
            this.replicateRowToolStripMenuItem.Text = "&Replicate Row...";
            this.replicateRowToolStripMenuItem.Click += new System.EventHandler(ReplicateRowToolStripMenuItem_Click);
            // 
            // gridViewAppList
            // 
            this.gridViewAppList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridViewAppList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnFileName,
            this.columnProtocol,
            this.columnRestartCount,
            this.columnNoLimit,
            this.columnLogOutput,
            this.columnAppendToFile,
            this.columnPort,
            this.columnP1,
            this.columnP2,
            this.columnP3,
            this.columnP4,
            this.columnP5,
            this.columnP6,
            this.columnP7,
            this.columnP8,
            this.columnP9});
            this.gridViewAppList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewAppList.Location = new System.Drawing.Point(0, 24);
            this.gridViewAppList.Name = "gridViewAppList";
            this.gridViewAppList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this.gridViewAppList.Size = new System.Drawing.Size(792, 422);
            this.gridViewAppList.TabIndex = 1;
            this.gridViewAppList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(GridViewAppList_CellValueChanged);
            this.gridViewAppList.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(GridViewAppList_UserDeletingRow);
            // 
            // columnName
            // 
            this.columnName.HeaderText = "Name";
            this.columnName.Name = "columnName";
            // 
            // columnFileName
            // 
            this.columnFileName.HeaderText = "File Name";
            this.columnFileName.Name = "columnFileName";
            // 
            // columnProtocol
            // 
            this.columnProtocol.HeaderText = "Protocol";
            this.columnProtocol.Items.AddRange(new object[] {
            CConstants.PROTOCOL_1,
            CConstants.PROTOCOL_2,
            CConstants.PROTOCOL_3,
            CConstants.PROTOCOL_4,
            CConstants.PROTOCOL_5,
            CConstants.PROTOCOL_6,
            CConstants.PROTOCOL_7,
            CConstants.PROTOCOL_8,
            CConstants.PROTOCOL_9,
            CConstants.PROTOCOL_10});
            this.columnProtocol.Name = "columnProtocol";
            // 
            // columnRestartCount
            // 
            this.columnRestartCount.HeaderText = "Restart Count";
            this.columnRestartCount.Name = "columnRestartCount";
            // 
            // columnNoLimit
            // 
            this.columnNoLimit.HeaderText = "No Limit";
            this.columnNoLimit.Name = "columnNoLimit";
            // 
            // columnLogOutput
            // 
            this.columnLogOutput.HeaderText = "Log Output";
            this.columnLogOutput.Items.AddRange(new object[] {
            CConstants.LOGOUTPUT_1,
            CConstants.LOGOUTPUT_2});
            this.columnLogOutput.Name = "columnLogOutput";
            // 
            // columnAppendToFile
            // 
            this.columnAppendToFile.HeaderText = "Append To File";
            this.columnAppendToFile.Name = "columnAppendToFile";
            // 
            // columnPort
            // 
            this.columnPort.HeaderText = "Port";
            this.columnPort.Name = "columnPort";
            // 
            // columnP1
            // 
            this.columnP1.HeaderText = "P1";
            this.columnP1.Name = "columnP1";
            // 
            // columnP2
            // 
            this.columnP2.HeaderText = "P2";
            this.columnP2.Name = "columnP2";
            // 
            // columnP3
            // 
            this.columnP3.HeaderText = "P3";
            this.columnP3.Name = "columnP3";
            // 
            // columnP4
            // 
            this.columnP4.HeaderText = "P4";
            this.columnP4.Name = "columnP4";
            // 
            // columnP5
            // 
            this.columnP5.HeaderText = "P5";
            this.columnP5.Name = "columnP5";
            // 
            // columnP6
            // 
            this.columnP6.HeaderText = "P6";
            this.columnP6.Name = "columnP6";
            // 
            // columnP7
            // 
            this.columnP7.HeaderText = "P7";
            this.columnP7.Name = "columnP7";
            // 
            // columnP8
            // 
            this.columnP8.HeaderText = "P8";
            this.columnP8.Name = "columnP8";
            // 
            // columnP9
            // 
            this.columnP9.HeaderText = "P9";
            this.columnP9.Name = "columnP9";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "GarveTix Application List File (*.tal)|*.tal|XML File (*.xml)|*.xml|All files (*.*)|*.*";
            // 
            // GarveTix_Line_List_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 446);
            this.Controls.Add(this.gridViewAppList);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "GarveTix_Line_List_Editor";
            this.Text = "GarveTix Line List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(GarveTix_Line_List_Editor_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAppList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Shows the bare application name when no file is current; otherwise it appends " - " and
        /// the path.
        /// </summary>
        private void UpdateTitle()
        {
            if (editor.CurrentFileName == "")
                this.Text = CConstants.APP_NAME;
            else
                this.Text = CConstants.APP_NAME + " - " + editor.CurrentFileName;
        }

        /// <summary>
        /// Shows the recent files, newest first, between the two separators of the File menu.
        /// </summary>
        private void UpdateRecentFilesMenu()
        {
            // Everything between the two separators is the recent-file block. The loop relies on
            // toolStripSeparator2 coming after toolStripSeparator1 in the menu, since it removes
            // items until it reaches that separator.
            int index = fileToolStripMenuItem.DropDownItems.IndexOf(toolStripSeparator1) + 1;
            while (fileToolStripMenuItem.DropDownItems[index] != toolStripSeparator2)
                fileToolStripMenuItem.DropDownItems.RemoveAt(index);
            for (int i = 0; i < recentFiles.Count; i++)
            {
                // The label is the 1-based position followed by the path, e.g. "2 b.tal". The Tag
                // keeps the bare path for the click handler.
                System.Windows.Forms.ToolStripMenuItem recentFileItem = new System.Windows.Forms.ToolStripMenuItem((i + 1) + " " + recentFiles[i]);
                recentFileItem.Tag = recentFiles[i];
                recentFileItem.Click += new System.EventHandler(RecentFileToolStripMenuItem_Click);
                fileToolStripMenuItem.DropDownItems.Insert(index + i, recentFileItem);
            }
            // With no recent files the second separator is hidden, so two separators never sit
            // next to each other.
            toolStripSeparator2.Visible = (recentFiles.Count > 0);
        }

        /// <summary>
        /// Unsaved edits go through FileSaveChanges first, and its false stops the open. A file
        /// that loads becomes the current file and goes to the top of the recent files; after one
        /// that fails, the window names no file, so Save goes through Save As.
        /// </summary>
        private void OpenFile(string fileName)
        {
            if (gridChanged && editor.FileSaveChanges(gridViewAppList) == false)
                return;
            if (editor.LoadGarveTixTALFile(gridViewAppList, fileName))
            {
                editor.CurrentFileName = fileName;
                // Removing first keeps a path from appearing twice. Reopening the third entry, for
                // example, moves it to the top.
                recentFiles.Remove(fileName);
                recentFiles.Insert(0, fileName);
                // Example: with MRUListCount 4 and five paths, RemoveRange(4, 1) drops the oldest.
                if (recentFiles.Count > editor.MRUListCount)
                    recentFiles.RemoveRange(editor.MRUListCount, recentFiles.Count - editor.MRUListCount);
                UpdateRecentFilesMenu();
            }
            else
                editor.CurrentFileName = "";
            // Cleared after the load, so CellValueChanged events raised while the grid is filled
            // don't mark the new file as edited. A failed load also ends with the flag cleared.
            gridChanged = false;
            UpdateTitle();
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                OpenFile(openFileDialog1.FileName);
        }

        private void RecentFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag set in UpdateRecentFilesMenu carries the path.
            OpenFile((string)((System.Windows.Forms.ToolStripMenuItem)sender).Tag);
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Because of the &&, an invalid grid is never written. gridChanged stays set after a
            // failed validation or save, so closing still prompts.
            if (editor.ValidateDataGridViewCells(gridViewAppList) && editor.TalFileSave(gridViewAppList, editor.CurrentFileName))
                gridChanged = false;
            UpdateTitle();
        }

        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a true result clears the dirty flag, so a save that returns false leaves the
            // grid marked as changed.
            if (editor.FileSaveAs(gridViewAppList))
                gridChanged = false;
            // The title is rebuilt from whatever editor.CurrentFileName holds after the save.
            UpdateTitle();
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ReplicateRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog afterwards. A form shown with ShowDialog is only
            // hidden when it closes, not disposed.
            using (Replicate replicate = new Replicate())
            {
                if (replicate.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // -1 is passed on to ReplicateRows when no row is selected.
                    int rowIndex = -1;
                    if (gridViewAppList.SelectedRows.Count > 0)
                        rowIndex = gridViewAppList.SelectedRows[0].Index;
                    // The dirty flag is set only if the row count changed, e.g. 5 rows before and
                    // 8 after replicating 3.
                    int rowCount = gridViewAppList.Rows.Count;
                    editor.ReplicateRows(gridViewAppList, rowIndex, replicate.NumberOfRows, replicate.AddRowsAtEnd);
                    if (gridViewAppList.Rows.Count != rowCount)
                        gridChanged = true;
                }
            }
        }

        private void GridViewAppList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any cell value change marks the grid dirty, including values set from code.
            gridChanged = true;
        }

        private void GridViewAppList_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Raised before the row is removed. Nothing here cancels it, so every user deletion
            // sets the flag.
            gridChanged = true;
        }

        private void GarveTix_Line_List_Editor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Setting e.Cancel keeps the window open when FileSaveChanges returns false. In that
            // case nothing is written to the registry.
            if (gridChanged && editor.FileSaveChanges(gridViewAppList) == false)
            {
                e.Cancel = true;
                return;
            }
            // Geometry is copied into the editor first, so SaveToRegistry writes it together with
            // the recent files.
            editor.AppHeight = this.Height;
            editor.AppWidth = this.Width;
            editor.AppTop = this.Top;
            editor.AppLeft = this.Left;
            editor.SaveToRegistry(CConstants.REGISTRY_KEY_VALUE, recentFiles, gridViewAppList);
        }
    }
}
