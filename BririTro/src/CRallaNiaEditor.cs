/*
 * Edits an application list held in a DataGridView whose columns 0 to 16 carry name, file,
 * protocol, restart count, no-limit flag, log output, append flag, port and the nine parameters P1
 * to P9. Lists are read from tab-separated text or, for a lowercase ".xml" extension, deserialized
 * into a TAL object, and TalFileSave writes them back in the same two layouts, so the loaders and
 * the saver must agree on field and column order. currentFileName is shared state: FileSaveChanges
 * saves to it, TalFileSave falls back to FileSaveAs when it is empty, and FileSaveAs replaces it
 * with the chosen name. Window geometry, column widths and the recent-file list are loaded from
 * and saved to the registry, and ReplicateRows adds numbered copies of the selected row with new
 * port numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BririTro
{
    /// <summary>
    /// Holds the editor state that survives between calls: the file being edited, the window
    /// geometry, the recent-file limit and one reusable XML serializer.
    /// </summary>
    public class CRallaNiaEditor
    {
        /// <summary>
        /// An empty name means no file has been chosen yet, and TalFileSave then opens the Save As
        /// dialog instead of writing.
        /// </summary>
        private string currentFileName;
        /// <summary>
        /// The four geometry fields are only changed by LoadFromRegistry when the stored value is
        /// positive, so 0 means nothing usable was read.
        /// </summary>
        private int appHeight;
        private int appWidth;
        private int appTop;
        private int appLeft;
        /// <summary>
        /// Upper bound on how many FILE_HISTORY entries LoadFromRegistry reads; SaveToRegistry
        /// stores it only when no positive count is stored yet.
        /// </summary>
        private int mruListCount;

        /// <summary>
        /// Built once for the TAL type and reused by every LoadXMLFile call.
        /// </summary>
        private System.Xml.Serialization.XmlSerializer xmlSer;

        public CRallaNiaEditor()
        {
            currentFileName = "";
            appHeight = 0;
            appWidth = 0;
            appTop = 0;
            appLeft = 0;
            // Starting at the maximum matters: when the current-user key holds no positive count
            // and the local-machine key exists without one either, LoadFromRegistry leaves this
            // value as it is.
            mruListCount = CConstants.MAX_MRULIST_VALUE;
            xmlSer = new System.Xml.Serialization.XmlSerializer(typeof(TAL));
        }

        #region Properties

        /// <summary>
        /// Setting this changes where FileSaveChanges saves and which name and filter FileSaveAs
        /// offers.
        /// </summary>
        public string CurrentFileName
        {
            get { return currentFileName; }
            set { currentFileName = value; }
        }

        /// <summary>
        /// Plain accessors; the values set here are what SaveToRegistry writes.
        /// </summary>
        public int AppHeight
        {
            get { return appHeight; }
            set { appHeight = value; }
        }

        public int AppWidth
        {
            get { return appWidth; }
            set { appWidth = value; }
        }

        public int AppTop
        {
            get { return appTop; }
            set { appTop = value; }
        }

        public int AppLeft
        {
            get { return appLeft; }
            set { appLeft = value; }
        }

        /// <summary>
        /// The setter stores any value, without the cap to MAX_MRULIST_VALUE that LoadFromRegistry
        /// applies.
        /// </summary>
        public int MRUListCount
        {
            get { return mruListCount; }
            set { mruListCount = value; }
        }

        #endregion Properties

        #region Functions

        // Find TAL version on first line of file.
        private int FindTALVersion(string line)
        {
            // Starts at 0, so the exception path returns 0 as well.
            int result = 0;
            try
            {
                if (line.Contains(CConstants.TAL_VERSION))
                {
                    // Only the text after the first colon and before any second one is parsed. A
                    // marker line without a colon throws IndexOutOfRange, which is caught and
                    // gives 0.
                    char[] delimiter = { ':' };
                    string[] sourceInfo = line.Split(delimiter);
                    // TryParse accepts surrounding spaces and sets result to 0 when the text is
                    // not a number, so a line ending in ":3" gives 3 and ":x" gives 0.
                    int.TryParse(sourceInfo[1], out result);
                    // Parsed values below 2 become 0, so a caller checking for 1 to 4 can only get
                    // through with 2, 3 or 4.
                    if (result < 2)
                        result = 0;
                }
                else
                    result = 1;
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("FindTALVersion exception is : " + excpt.Message);
            }
            return (result);
        }

        private int InsertPortValue(System.Windows.Forms.DataGridView gridViewAppList, int selPortValue)
        {
            // The first candidate is the port just above the given one, e.g. 5000 gives 5001.
            int result = selPortValue + 1;
            try
            {
                // The last grid row is left out, as in every row loop of this class.
                for (int row = 0; row < gridViewAppList.Rows.Count - 1; row++)
                {
                    // Empty port cells are skipped, and a cell that does not parse counts as port
                    // 0.
                    if (gridViewAppList.Rows[row].Cells[7].Value != null)
                    {
                        int portNo = 0;
                        int.TryParse(gridViewAppList.Rows[row].Cells[7].Value.ToString(), out portNo);
                        // When the candidate is taken the method calls itself with it, so the next
                        // candidate is one higher. Example: start 5000 with 5001 and 5002 used:
                        // 5001 found, recurse, 5002 found, recurse, 5003 is free and returned
                        // through both levels.
                        if (portNo == result)
                        {
                            result = InsertPortValue(gridViewAppList, result);
                            // The recursive call already scanned every row for the higher
                            // candidate, so this scan can stop.
                            break;
                        }
                    }
                }
                return (result);
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("InsertPortValue exception is : " + excpt.Message);
            }
            return (result);
        }

        private bool LoadXMLFile(System.Windows.Forms.DataGridView gridViewAppList, string fileName)
        {
            TALApplication appData;
            int row;
            TAL fileData;
            int talVersionNo;
            TALApplication[] talApplications;
            System.Xml.XmlReader reader = null;
            bool retVal = false;

            try
            {
                // Holds the parsed port of each row in turn.
                int intVal = 0;
                row = 0;

                // A missing or unreadable file throws here and ends in the catch, which returns
                // false.
                reader = System.Xml.XmlReader.Create(fileName);
                // Malformed XML or elements that do not fit TAL make Deserialize throw and take
                // the same catch path.
                fileData = (TAL)xmlSer.Deserialize(reader);

                // A null result leaves retVal false; the reader is still closed below.
                if (fileData != null)
                {
                    talVersionNo = 0;
                    // VERSION uses the same rule as FindTALVersion: a missing or non-numeric value
                    // parses to 0 and anything below 2 becomes 0, so only versions 2 to 4 pass the
                    // range test below.
                    int.TryParse(fileData.VERSION, out talVersionNo);
                    if (talVersionNo < 2)
                        talVersionNo = 0;
                    if (talVersionNo >= 1 && talVersionNo <= 4)
                    {
                        // A file without Application elements is an empty list.
                        retVal = true;
                        // A null Application array makes the loop condition false at once.
                        talApplications = fileData.Application;
                        for (int i = 0; talApplications != null && i < talApplications.Length; i++)
                        {
                            appData = talApplications[i];
                            // row follows the added rows only because the grid is cleared before this
                            // method is called, so the new rows start at index 0.
                            gridViewAppList.Rows.Add();
                            // Name, file, protocol and restart count are copied as they are; the
                            // cast below is not needed for these columns.
                            gridViewAppList.Rows[row].Cells[0].Value = appData.AppName;
                            gridViewAppList.Rows[row].Cells[1].Value = appData.FileName;
                            gridViewAppList.Rows[row].Cells[2].Value = appData.Protocol;
                            gridViewAppList.Rows[row].Cells[3].Value = appData.ReStartCount;
                            // Only the exact YES text checks the box; NO, an empty string and null
                            // all leave it unchecked.
                            if (appData.NoLimit == CConstants.YES)
                                gridViewAppList.Rows[row].Cells[4].Value = true;
                            else
                                gridViewAppList.Rows[row].Cells[4].Value = false;
                            // YES selects the events option and every other value the errors-only
                            // option, the reverse of the mapping TalFileSave writes.
                            if (appData.LogOutput == CConstants.YES)
                                gridViewAppList.Rows[row].Cells[5].Value = CConstants.LOG_OUTPUT_EVENTS;
                            else
                                gridViewAppList.Rows[row].Cells[5].Value = CConstants.LOG_OUTPUT_ERR_ONLY;
                            if (appData.AppendToFile == CConstants.YES)
                                gridViewAppList.Rows[row].Cells[6].Value = true;
                            else
                                gridViewAppList.Rows[row].Cells[6].Value = false;
                            // A missing Port element leaves the cell empty; a value that does not
                            // parse also sets it to null; a parsed value is stored as an int.
                            if (appData.Port != null)
                            {
                                if (int.TryParse(appData.Port, out intVal) == false)
                                    gridViewAppList.Rows[row].Cells[7].Value = null;
                                else
                                    gridViewAppList.Rows[row].Cells[7].Value = intVal;
                            }
                            if (appData.P1 != null)
                            {
                                // The "(null)" marker is turned into an empty string here, while
                                // the text loader leaves such a cell unset.
                                if (appData.P1 == "(null)")
                                    gridViewAppList.Rows[row].Cells[8].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[8].Value = appData.P1;
                            }
                            // P2 to P9 follow the same rule, into columns 9 to 16.
                            if (appData.P2 != null)
                            {
                                if (appData.P2 == "(null)")
                                    gridViewAppList.Rows[row].Cells[9].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[9].Value = appData.P2;
                            }
                            if (appData.P3 != null)
                            {
                                if (appData.P3 == "(null)")
                                    gridViewAppList.Rows[row].Cells[10].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[10].Value = appData.P3;
                            }
                            if (appData.P4 != null)
                            {
                                if (appData.P4 == "(null)")
                                    gridViewAppList.Rows[row].Cells[11].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[11].Value = appData.P4;
                            }
                            if (appData.P5 != null)
                            {
                                if (appData.P5 == "(null)")
                                    gridViewAppList.Rows[row].Cells[12].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[12].Value = appData.P5;
                            }
                            if (appData.P6 != null)
                            {
                                if (appData.P6 == "(null)")
                                    gridViewAppList.Rows[row].Cells[13].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[13].Value = appData.P6;
                            }
                            if (appData.P7 != null)
                            {
                                if (appData.P7 == "(null)")
                                    gridViewAppList.Rows[row].Cells[14].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[14].Value = appData.P7;
                            }
                            if (appData.P8 != null)
                            {
                                if (appData.P8 == "(null)")
                                    gridViewAppList.Rows[row].Cells[15].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[15].Value = appData.P8;
                            }
                            if (appData.P9 != null)
                            {
                                if (appData.P9 == "(null)")
                                    gridViewAppList.Rows[row].Cells[16].Value = "";
                                else
                                    gridViewAppList.Rows[row].Cells[16].Value = appData.P9;
                            }
                            // Counts rows added so far, which is the index of the next row.
                            row++;
                        }
                    }
                    else
                    {
                        // An unsupported version leaves the grid empty and returns false.
                        reader.Close();
                        // Rows are never added before this point, so the grid stays cleared.
                        return (false);
                    }
                }
                // Also reached when Deserialize returned null, in which case retVal is still
                // false.
                reader.Close();
                return (retVal);
            }
            catch (System.Exception excpt)
            {
                // Rows added before the failure stay in the grid; only the result says the load
                // failed.
                Logger.log.Error("LoadXMLFile exception is : " + excpt.Message);
                if (reader != null)
                    reader.Close();
                retVal = false;
            }
            return (retVal);
        }

        #endregion Functions

        #region File

        /// <summary>
        /// Asks whether to save the current list. True means the user chose No or the save
        /// succeeded; false means Cancel, an invalid grid, a failed save or an exception.
        /// </summary>
        public bool FileSaveChanges(System.Windows.Forms.DataGridView gridViewAppList)
        {
            try
            {
                string saveFileName;
                string messageTxt;
                // Without a file name the prompt shows a placeholder text instead.
                if (currentFileName == "")
                    saveFileName = CConstants.EMPTY_FILE_MSG;
                else
                    saveFileName = currentFileName;
                messageTxt = CConstants.FILE_SAVE_CHANGE + saveFileName + CConstants.FILE_SAVE_QUESTION;
                System.Windows.Forms.DialogResult updateRetVal = System.Windows.Forms.MessageBox.Show(messageTxt, CConstants.FILE_SAVE_CAPTION, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
                // Cancel returns false before anything is checked or written.
                if (updateRetVal == System.Windows.Forms.DialogResult.Cancel)
                    return (false);
                else if (updateRetVal == System.Windows.Forms.DialogResult.Yes)
                {
                    // Yes validates first, then saves to currentFileName; with an empty name
                    // TalFileSave goes through the Save As dialog.
                    if (ValidateDataGridViewCells(gridViewAppList))
                    {
                        if (TalFileSave(gridViewAppList, currentFileName) == true)
                            return (true);
                        else
                            return (false);
                    }
                    else
                        return (false);
                }
                else if (updateRetVal == System.Windows.Forms.DialogResult.No)
                    return (true);
                else
                    return (true);
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("FileSaveChanges exception is : " + excpt.Message);
            }
            return (false);
        }

        /// <summary>
        /// Clears the grid and then fills it from a .tal or .xml file. The extension test is
        /// case-sensitive, so ".XML" is read as tab-separated text.
        /// </summary>
        public bool LoadGarveTixTALFile(System.Windows.Forms.DataGridView gridViewAppList, string fileName)
        {
            // row_count is the index of the next row to fill; it matches the added rows only
            // because the grid is cleared first.
            int row_count;
            int talVersionNo;
            string[] sourceInfo = null;
            string aLine = null;
            int j;
            System.IO.StreamReader myFile = null;
            try
            {
                talVersionNo = 0;
                row_count = 0;

                string fileExtensionStr;

                // The grid is cleared before the file check, so even a missing file leaves it
                // empty.
                if (gridViewAppList.Rows.Count > 0)
                    gridViewAppList.Rows.Clear();
                if (System.IO.File.Exists(fileName) == false)
                    return (false);

                fileExtensionStr = System.IO.Path.GetExtension(fileName);
                // Only a lowercase ".xml" goes to the XML loader; every other extension is read as
                // tab-separated text.
                if (fileExtensionStr == ".xml")
                {
                    return (LoadXMLFile(gridViewAppList, fileName));
                }
                myFile = new System.IO.StreamReader(fileName);
                if (myFile != null)
                {
                    while ((aLine = myFile.ReadLine()) != null)
                    {
                        // Any line containing the version marker is treated as a header, wherever
                        // it occurs, and is not added as a row.
                        if (aLine.Contains(CConstants.TAL_VERSION))
                        {
                            talVersionNo = FindTALVersion(aLine);
                            // FindTALVersion returns 2 to 4 for accepted versions; a header such
                            // as ":5" or ":1" ends the load with false, and rows read before it
                            // stay in the grid. A file with no header at all is read with no
                            // version check.
                            if (talVersionNo < 1 || talVersionNo > 4)
                            {
                                myFile.Close();
                                return (false);
                            }
                            else
                                continue;
                        }
                        // Fields 0 and 1 hold the id and debug value that TalFileSave writes
                        // first; they are skipped, and fields 2 to 8 go to columns 0 to 6.
                        char[] delimiter = { '\t' };
                        sourceInfo = aLine.Split(delimiter);
                        // A line with fewer than nine fields, such as a blank line, throws on the
                        // index below; the catch returns false and keeps the rows added before it.
                        gridViewAppList.Rows.Add();
                        gridViewAppList.Rows[row_count].Cells[0].Value = sourceInfo[2];
                        gridViewAppList.Rows[row_count].Cells[1].Value = sourceInfo[3];
                        gridViewAppList.Rows[row_count].Cells[2].Value = sourceInfo[4];
                        gridViewAppList.Rows[row_count].Cells[3].Value = sourceInfo[5];
                        // Exact YES checks the no-limit box; any other text leaves it unchecked.
                        if (sourceInfo[6] == CConstants.YES)
                            gridViewAppList.Rows[row_count].Cells[4].Value = true;
                        else
                            gridViewAppList.Rows[row_count].Cells[4].Value = false;
                        // Exact YES selects the events option, anything else the errors-only
                        // option.
                        if (sourceInfo[7] == CConstants.YES)
                            gridViewAppList.Rows[row_count].Cells[5].Value = CConstants.LOG_OUTPUT_EVENTS;
                        else
                            gridViewAppList.Rows[row_count].Cells[5].Value = CConstants.LOG_OUTPUT_ERR_ONLY;
                        // Exact YES checks the append box.
                        if (sourceInfo[8] == CConstants.YES)
                            gridViewAppList.Rows[row_count].Cells[6].Value = true;
                        else
                            gridViewAppList.Rows[row_count].Cells[6].Value = false;
                        // Field 9 is the port, optional; a "(null)" or other non-numeric entry
                        // leaves the cell null, and a number is stored as an int.
                        if (sourceInfo.Length > 9)
                        {
                            int intVal;
                            bool result = int.TryParse(sourceInfo[9], out intVal);
                            if (result == false)
                                gridViewAppList.Rows[row_count].Cells[7].Value = null;
                            else
                                gridViewAppList.Rows[row_count].Cells[7].Value = intVal;
                        }
                        // Parameter fields start at index 10, right after the port.
                        j = 10;
                        while (sourceInfo.Length > j)
                        {
                            // Field j goes to column j - 2, so field 10 fills P1 in column 8 and
                            // field 18 fills P9 in column 16. Extra fields overflow the columns
                            // and abort the load.
                            // "(null)" marks an empty parameter, written by TalFileSave.
                            if (sourceInfo[j] != "(null)")
                                gridViewAppList.Rows[row_count].Cells[j - 2].Value = sourceInfo[j];
                            j++;
                        }
                        row_count++;
                    }
                    // Returns true even when the file held no rows.
                    myFile.Close();
                    return (true);
                }
            }
            catch (System.Exception excpt)
            {
                // The reader is closed here because the close calls inside the try are skipped
                // once an exception is thrown.
                Logger.log.Error("LoadGarveTixTALFile exception is : " + excpt.Message);
                if (myFile != null)
                    myFile.Close();
            }
            return (false);
        }

        /// <summary>
        /// Validates the grid before the dialog opens, so invalid data never reaches the file;
        /// Cancel in the dialog returns false and keeps currentFileName.
        /// </summary>
        public bool FileSaveAs(System.Windows.Forms.DataGridView gridViewAppList)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = null;
            try
            {
                if (!ValidateDataGridViewCells(gridViewAppList))
                    return (false);

                saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                // Offers only the file name part of the current path; with no current file the box
                // starts empty.
                saveFileDialog.FileName = System.IO.Path.GetFileName(currentFileName);
                // FilterIndex is 1-based, so 2 preselects the XML entry of the filter list below.
                if (System.IO.Path.GetExtension(currentFileName) == ".xml")
                    saveFileDialog.FilterIndex = 2;

                saveFileDialog.Filter = "GarveTix Application List File (*.tal)|*.tal|XML File (*.xml)|*.xml|All files (*.*)|*.*";

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // currentFileName takes the chosen name before the save runs, so it stays
                    // changed even when the save then fails.
                    currentFileName = saveFileDialog.FileName;
                    // The format is chosen by TalFileSave from the extension of the chosen name,
                    // not from the filter the user picked.
                    return (TalFileSave(gridViewAppList, saveFileDialog.FileName));
                }
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("FileSaveAs exception is : " + excpt.Message);
            }
            return (false);
        }

        /// <summary>
        /// Checks that every row except the last has a non-blank name and file; on the first bad
        /// cell it selects that cell, shows a message and returns false.
        /// </summary>
        public bool ValidateDataGridViewCells(System.Windows.Forms.DataGridView gridViewAppList)
        {
            int i = 0;
            try
            {
                // 17 is one past the last column index 16 and means no bad cell found.
                int cellIndex = 17;

                // Commits a cell still being edited so its typed value is the one checked.
                gridViewAppList.EndEdit();
                for (i = 0; i < (gridViewAppList.Rows.Count - 1); i++)
                {
                    // Null and whitespace-only names are both rejected.
                    if (gridViewAppList.Rows[i].Cells[0].Value == null || gridViewAppList.Rows[i].Cells[0].Value.ToString().Trim() == "")
                        cellIndex = 0;

                    if (cellIndex < 17)
                    {
                        // Highlight invalid cell.
                        gridViewAppList.ClearSelection();
                        gridViewAppList.Rows[i].Cells[cellIndex].Selected = true;

                        System.Windows.Forms.MessageBox.Show(CConstants.INVALID_CELL_MSG,
                            CConstants.INVALID_CELL_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return (false);
                    }

                    // The file column gets the same test; a good value resets the marker to 17 so
                    // the row passes.
                    if (gridViewAppList.Rows[i].Cells[1].Value == null || gridViewAppList.Rows[i].Cells[1].Value.ToString().Trim() == "")
                        cellIndex = 1;
                    else
                        cellIndex = 17;

                    if (cellIndex < 17)
                    {
                        // Highlight invalid cell.
                        gridViewAppList.ClearSelection();
                        gridViewAppList.Rows[i].Cells[cellIndex].Selected = true;

                        System.Windows.Forms.MessageBox.Show(CConstants.INVALID_CELL_MSG,
                            CConstants.INVALID_CELL_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return (false);
                    }
                }
                // A grid holding only its last row passes with true.
                return (true);
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("ValidateDataGridViewCells exception is : " + excpt.Message);
            }
            return (false);
        }

        /// <summary>
        /// Writes the grid to fileName as tab-separated text or XML and returns true on success. An
        /// empty fileName hands over to FileSaveAs, which calls back here with the chosen name.
        /// </summary>
        public bool TalFileSave(System.Windows.Forms.DataGridView gridViewAppList, string fileName)
        {
            System.Xml.XmlTextWriter xmlfile = null;
            System.IO.StreamWriter writer = null;
            string aLine = null;
            string logOutputStr = null;
            string AppNameVal = null;
            string FileNameVal = null;
            string protocolStr = null;
            string reStartCountStr = null;
            string noLimitVal = null;
            string writeToFileStr = null;
            int maxCellIndex;
            System.Windows.Forms.DataGridViewCheckBoxCell appendToFileCell;
            System.Windows.Forms.DataGridViewComboBoxCell protocolCell;
            System.Windows.Forms.DataGridViewCheckBoxCell noLimitCell;
            System.Windows.Forms.DataGridViewComboBoxCell logOutputCell;
            try
            {
                if (fileName == "")
                {
                    if (FileSaveAs(gridViewAppList) == true)
                        return (true);
                    else
                        return (false);
                }

                // Only a lowercase ".xml" selects XML; every other extension, including ".XML",
                // gets the text layout.
                bool saveAsText = true;
                if (System.IO.Path.GetExtension(fileName) == ".xml")
                    saveAsText = false;

                // A grid with no rows returns false and creates no file; a grid with only its last
                // row writes just the header.
                if (gridViewAppList.Rows.Count > 0)
                {
                    AppNameVal = "";
                    FileNameVal = "";
                    // appId is raised before each row is written, so the first row gets 1001; both
                    // loaders ignore it.
                    int appId = 1000;

                    if (saveAsText == true)
                    {
                        writer = new System.IO.StreamWriter(fileName);
                        // The text file starts with a version header line, which the text loader
                        // treats as a header.
                        writer.WriteLine(CConstants.TAL_VERSION_NO);
                    }
                    else
                    {
                        // XML is written as UTF-8 and indented for reading.
                        xmlfile = new System.Xml.XmlTextWriter(fileName, System.Text.Encoding.UTF8);
                        // use indenting for readability
                        xmlfile.Formatting = System.Xml.Formatting.Indented;
                        xmlfile.WriteStartDocument();

                        // Root element and version attribute enclose all Application elements
                        // written below.
                        xmlfile.WriteStartElement(CConstants.XML_ROOT_ELEMENT);
                        xmlfile.WriteAttributeString(CConstants.XML_VERSION_ATTR, CConstants.XML_VERSION_VALUE);
                    }
                    // Commits a pending edit, since this method can also be called without
                    // ValidateDataGridViewCells.
                    gridViewAppList.EndEdit();
                    int row;
                    // The last row is left out, as in the validation loop.
                    for (row = 0; row < gridViewAppList.Rows.Count - 1; row++)
                    {
                        if (gridViewAppList.Rows[row].Cells[0].Value != null)
                            AppNameVal = gridViewAppList.Rows[row].Cells[0].Value.ToString();
                        if (gridViewAppList.Rows[row].Cells[1].Value != null)
                            FileNameVal = gridViewAppList.Rows[row].Cells[1].Value.ToString();
                        // Columns 2 and 5 must be combo box cells and columns 4 and 6 check box
                        // cells; any other cell type throws InvalidCastException, the catch
                        // returns false and the file is left partly written.
                        protocolCell = (System.Windows.Forms.DataGridViewComboBoxCell)gridViewAppList.Rows[row].Cells[2];
                        if (protocolCell.Value != null)
                            protocolStr = protocolCell.Value.ToString();
                        else
                            protocolStr = "";
                        if (gridViewAppList.Rows[row].Cells[3].Value != null)
                            reStartCountStr = gridViewAppList.Rows[row].Cells[3].Value.ToString();
                        else
                            reStartCountStr = "";
                        noLimitCell = (System.Windows.Forms.DataGridViewCheckBoxCell)gridViewAppList.Rows[row].Cells[4];
                        // A null check box value is written as an empty string, which both loaders
                        // read as unchecked.
                        if (noLimitCell.Value != null)
                        {
                            if (System.Convert.ToBoolean(noLimitCell.Value) == true)
                                noLimitVal = CConstants.YES;
                            else
                                noLimitVal = CConstants.NO;
                        }
                        else
                            noLimitVal = "";
                        logOutputCell = (System.Windows.Forms.DataGridViewComboBoxCell)gridViewAppList.Rows[row].Cells[5];
                        if (logOutputCell.Value != null)
                        {
                            // Only the events option becomes YES; any other chosen value becomes
                            // NO, and null becomes an empty string.
                            if (logOutputCell.Value.ToString() == CConstants.LOG_OUTPUT_EVENTS)
                                logOutputStr = CConstants.YES;
                            else
                                logOutputStr = CConstants.NO;
                        }
                        else
                            logOutputStr = "";
                        appendToFileCell = (System.Windows.Forms.DataGridViewCheckBoxCell)gridViewAppList.Rows[row].Cells[6];
                        if (appendToFileCell.Value != null)
                        {
                            if (System.Convert.ToBoolean(appendToFileCell.Value) == true)
                                writeToFileStr = CConstants.YES;
                            else
                                writeToFileStr = CConstants.NO;
                        }
                        else
                            writeToFileStr = "";

                        if (saveAsText == true)
                        {
                            appId++;
                            // Fields go out as id, debug value, name, file, protocol, restart
                            // count, no-limit, log output and append, the order the text loader
                            // reads from field 0; port, parameters and the line end follow after
                            // the XML branch.
                            writer.Write(appId + "\t" + CConstants.XML_DEBUG_VALUE + "\t" + AppNameVal
                                + "\t" + FileNameVal + "\t" + protocolStr + "\t" +
                                reStartCountStr + "\t" + noLimitVal + "\t" + logOutputStr + "\t" + writeToFileStr);

                        }
                        else
                        {
                            // Each row becomes one Application element carrying its id as an
                            // attribute.
                            xmlfile.WriteStartElement(CConstants.XML_APPLICATION);
                            appId++;
                            xmlfile.WriteAttributeString(CConstants.XML_APPID, System.Convert.ToString(appId));
                            xmlfile.WriteStartElement(CConstants.XML_DEBUG_ELEMENT);
                            xmlfile.WriteString(CConstants.XML_DEBUG_VALUE);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_APPNAME_ELEMENT);
                            xmlfile.WriteString(AppNameVal);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_FILENAME_ELEMENT);
                            xmlfile.WriteString(FileNameVal);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_PROTOCOL_ELEMENT);
                            xmlfile.WriteString(protocolStr);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_RESTART_ELEMENT);
                            xmlfile.WriteString(reStartCountStr);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_NOLIMIT_ELEMENT);
                            xmlfile.WriteString(noLimitVal);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_LOGOUTPUT_ELEMENT);
                            xmlfile.WriteString(logOutputStr);
                            xmlfile.WriteEndElement();
                            xmlfile.WriteStartElement(CConstants.XML_APPEND_ELEMENT);
                            xmlfile.WriteString(writeToFileStr);
                            xmlfile.WriteEndElement();

                            // Add port as last feild.
                            if (gridViewAppList.Rows[row].Cells[7].Value != null)
                                aLine = gridViewAppList.Rows[row].Cells[7].Value.ToString();
                            else
                                aLine = "";
                            // The port element is always written, empty when the cell is null.
                            xmlfile.WriteStartElement(CConstants.XML_PORT_ELEMENT);
                            xmlfile.WriteString(aLine);
                            xmlfile.WriteEndElement();

                            // cellIndex 9 to 17 reads columns 8 to 16 and names the elements P1 to
                            // P9; all nine are written, empty when the cell is null.
                            for (int cellIndex = 9; cellIndex <= 17; cellIndex++)
                            {
                                if (gridViewAppList.Rows[row].Cells[cellIndex - 1].Value != null)
                                    aLine = gridViewAppList.Rows[row].Cells[cellIndex - 1].Value.ToString();
                                else
                                    aLine = "";
                                xmlfile.WriteStartElement(CConstants.XML_P_ELEMENT + System.Convert.ToString(cellIndex - 8));
                                xmlfile.WriteString(aLine);
                                xmlfile.WriteEndElement();
                            }
                            // Closes the Application element; continue skips the text-only tail
                            // below.
                            xmlfile.WriteEndElement();
                            continue;
                        }
                        maxCellIndex = 17;            // Last port index
                        // Walks back from column 16 to the last non-null cell so trailing empty
                        // parameters are not written. Example: port 5000, P1 "a", rest null: the
                        // walk stops at 9 and writes "\t5000\ta". With the port also null it ends
                        // at 7 and nothing is written.
                        while (maxCellIndex >= 8)
                        {
                            if (gridViewAppList.Rows[row].Cells[maxCellIndex - 1].Value != null)
                                break;
                            maxCellIndex--;
                        }
                        // Writes columns 7 up to the last non-null one; null cells in between
                        // become "(null)" so later fields keep their positions. An empty string is
                        // not null and is written as an empty field.
                        for (int cellIndex = 8; cellIndex <= maxCellIndex; cellIndex++)
                        {
                            if (gridViewAppList.Rows[row].Cells[cellIndex - 1].Value != null)
                                aLine = gridViewAppList.Rows[row].Cells[cellIndex - 1].Value.ToString();
                            else
                                aLine = "(null)";
                            writer.Write("\t" + aLine);
                        }
                        // Ends the record; the loader splits files by line.
                        writer.WriteLine();
                    }

                    if (saveAsText == true)
                    {
                        writer.Close();
                    }
                    else
                    {
                        // Closes the root element before the document end so the XML is complete.
                        xmlfile.WriteEndElement();
                        xmlfile.WriteEndDocument();
                        xmlfile.Flush();
                        xmlfile.Close();
                    }
                    return (true);
                }
            }
            catch (System.Exception excpt)
            {
                // Returns false; a file opened before the failure may be left partly written.
                Logger.log.Error("TalFileSave exception is : " + excpt.Message);
            }
            return (false);
        }

        #endregion File

        #region Mru list and Window parameters stored in registry

        /// <summary>
        /// Reads window geometry, column widths, the recent-file limit and recent-file names from
        /// the current-user key, falling back to the local-machine key; recent names are appended
        /// to mruListFiles.
        /// </summary>
        public void LoadFromRegistry(string registryKeyName, System.Collections.Generic.List<string> mruListFiles, System.Windows.Forms.DataGridView gridViewAppList)
        {
            int intVal;
            Microsoft.Win32.RegistryKey registry_key = null;
            string valueNameStr = null;
            int j;
            string readStr;
            Microsoft.Win32.RegistryKey machineKey = null;
            string fileStr = null;
            int loop_count;
            Microsoft.Win32.RegistryKey readKey;
            try
            {
                // An empty key name reads nothing and changes nothing.
                if (registryKeyName != "")
                {
                    // The current-user key is tried first; when neither key exists the method
                    // returns with all values unchanged.
                    registry_key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyName);
                    if (registry_key == null)
                    {
                        registry_key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyName);
                        if (registry_key == null)
                            return;
                    }

                    // GetValue must return a DWORD for the cast; a value of another type throws
                    // InvalidCastException and the rest of the method is skipped through the
                    // catch.
                    intVal = (int)registry_key.GetValue(CConstants.DGV_HEIGHT, 0);
                    if (intVal > 0)
                        appHeight = intVal;
                    // Each missing geometry value falls back to the value read just before it.
                    // Example: height 600 stored and width missing gives width 600.
                    intVal = (int)registry_key.GetValue(CConstants.DGV_WIDTH, intVal);
                    if (intVal > 0)
                        appWidth = intVal;
                    intVal = (int)registry_key.GetValue(CConstants.DGV_TOP, intVal);
                    if (intVal > 0)
                        appTop = intVal;
                    intVal = (int)registry_key.GetValue(CConstants.DGV_LEFT, intVal);
                    if (intVal > 0)
                        appLeft = intVal;

                    // Reads COL_WIDTH1 to COL_WIDTH17 into columns 0 to 16, so the grid needs at
                    // least 17 columns; a missing or zero width leaves the column as it is.
                    for (j = 1; j <= 17; j++)
                    {
                        valueNameStr = CConstants.COL_WIDTH + j;
                        intVal = (int)registry_key.GetValue(valueNameStr, 0);
                        if (intVal > 0)
                            gridViewAppList.Columns[j - 1].Width = intVal;
                    }

                    // A positive stored count is used, capped at MAX_MRULIST_VALUE.
                    intVal = (int)registry_key.GetValue(CConstants.MRUListCount, 0);
                    if (intVal > 0)
                    {
                        mruListCount = intVal;
                        if (intVal > CConstants.MAX_MRULIST_VALUE)
                            mruListCount = CConstants.MAX_MRULIST_VALUE;
                    }
                    else
                    {
                        // Without a positive count in the opened key, the local-machine key is
                        // opened read-only and asked for one.
                        machineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
                        if (machineKey != null)
                        {
                            // The default passed is the non-positive value just read, so a missing
                            // value leaves mruListCount unchanged.
                            intVal = (int)machineKey.GetValue(CConstants.MRUListCount, intVal);
                            if (intVal > 0)
                            {
                                mruListCount = intVal;
                                if (intVal > CConstants.MAX_MRULIST_VALUE)
                                    mruListCount = CConstants.MAX_MRULIST_VALUE;

                            }
                            machineKey.Close();
                        }
                        else
                            mruListCount = CConstants.DEFAULT_MRULIST_VALUE;
                    }

                    // Reads FILE_HISTORY1 up to FILE_HISTORY plus the count; missing and empty
                    // entries are skipped, so gaps do not shift later names.
                    for (loop_count = 1; loop_count <= mruListCount; loop_count++)
                    {
                        fileStr = "";
                        valueNameStr = CConstants.FILE_HISTORY + loop_count;
                        // The cast requires a string value; a value of another type throws and
                        // ends the method through the catch.
                        fileStr = (string)registry_key.GetValue(valueNameStr, fileStr);
                        if (fileStr != "")
                            mruListFiles.Add(fileStr);
                    }
                    // The list is appended to, not cleared, so this local-machine fallback runs
                    // only when it is still empty after the reads above.
                    if (mruListFiles.Count == 0)
                    {
                        readKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyName);
                        if (readKey != null)
                        {
                            for (loop_count = 1; loop_count <= mruListCount; loop_count++)
                            {
                                readStr = "";
                                valueNameStr = CConstants.FILE_HISTORY + loop_count;
                                readStr = (string)readKey.GetValue(valueNameStr, readStr);
                                if (readStr != "")
                                    mruListFiles.Add(readStr);
                            }
                            readKey.Close();
                        }
                    }
                    registry_key.Close();
                }
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("LoadFromRegistry exception is : " + excpt.Message);
            }
        }

        /// <summary>
        /// Writes geometry, all 17 column widths and the recent-file names to the current-user key,
        /// and the recent-file limit only when none is stored yet.
        /// </summary>
        public void SaveToRegistry(string registryKeyName, System.Collections.Generic.List<string> mruListFiles, System.Windows.Forms.DataGridView gridViewAppList)
        {
            Microsoft.Win32.RegistryKey registry_key;
            int loop_count;
            int i;
            string valueNameStr = null;
            int storedMruCount;
            try
            {
                storedMruCount = 0;
                if (registryKeyName != "")
                {
                    // CreateSubKey opens the key for writing, or creates it when it is missing.
                    registry_key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryKeyName);
                    if (registry_key != null)
                    {
                        registry_key.SetValue(CConstants.DGV_HEIGHT, appHeight);
                        registry_key.SetValue(CConstants.DGV_WIDTH, appWidth);
                        registry_key.SetValue(CConstants.DGV_TOP, appTop);
                        registry_key.SetValue(CConstants.DGV_LEFT, appLeft);
                        // COL_WIDTH1 to COL_WIDTH17 take columns 0 to 16, the same numbering
                        // LoadFromRegistry reads.
                        for (i = 1; i <= 17; i++)
                        {
                            valueNameStr = CConstants.COL_WIDTH + i;
                            registry_key.SetValue(valueNameStr, gridViewAppList.Columns[i - 1].Width);
                        }
                        // List item 0 is stored as FILE_HISTORY1, so the numbering matches what
                        // LoadFromRegistry reads.
                        for (loop_count = 1; loop_count <= mruListFiles.Count; loop_count++)
                        {
                            valueNameStr = CConstants.FILE_HISTORY + loop_count;
                            registry_key.SetValue(valueNameStr, mruListFiles[loop_count - 1]);
                        }
                        // A positive stored count is never overwritten here; the count is written
                        // only when it is missing or not positive.
                        storedMruCount = (int)registry_key.GetValue(CConstants.MRUListCount, storedMruCount);
                        if (storedMruCount <= 0)
                        {
                            registry_key.SetValue(CConstants.MRUListCount, mruListCount);
                        }
                    }
                    registry_key.Close();
                }
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("SaveToRegistry exception is : " + excpt.Message);
            }
        }
        #endregion Mru list and Window parameters stored in registry

        #region Functions related to DataGridView control

        /// <summary>
        /// Returns a copy of sourceRow that belongs to no grid and carries the same cell values, so
        /// it can be inserted with Rows.Insert.
        /// </summary>
        public System.Windows.Forms.DataGridViewRow CloneRow(System.Windows.Forms.DataGridViewRow sourceRow)
        {
            int i;
            System.Windows.Forms.DataGridViewRow aRow = null;
            try
            {
                // Copy sourceRow
                aRow = (System.Windows.Forms.DataGridViewRow)sourceRow.Clone();
                // set new value
                for (i = 0; i < sourceRow.Cells.Count; i++)
                {
                    // Each cell value is assigned across from the source row; the loop assumes the
                    // clone has as many cells as the source.
                    aRow.Cells[i].Value = sourceRow.Cells[i].Value;
                }
            }
            catch (System.Exception excpt)
            {
                Logger.log.Error("CloneRow exception is : " + excpt.Message);
            }
            // Returns null if Clone itself failed.
            return (aRow);
        }

        /// <summary>
        /// Adds noOfRows copies of the single selected row, either right after the current row or
        /// before the grid's last row, giving each copy a numbered name and, when the selected row
        /// has a port, a new port. rowIndex is the row whose name is used when no other row shares
        /// the selected name's stem.
        /// </summary>
        public void ReplicateRows(System.Windows.Forms.DataGridView gridViewAppList, int rowIndex, int noOfRows, bool rowsAtEnd)
        {
            string namePrefix;
            uint nameLength;
            int position;
            string insertedAppName;
            int newRowIndex;
            int lastRowIndex;
            int maxPort;
            uint pos;
            int row;
            int existPort;
            System.Windows.Forms.DataGridViewRow selectedRow = null;
            int prevPosition, paddingZeros;
            System.Windows.Forms.DataGridViewRow newRow = null;
            System.Windows.Forms.DataGridViewRow sourceRow;
            string rowAppName;
            insertedAppName = "";
            namePrefix = "";
            existPort = 0;
            maxPort = 0;
            int selectedPort, appIndex;
            bool allDigits, numPresent;
            lastRowIndex = rowIndex;
            newRowIndex = 0;
            position = 0;
            nameLength = 0;
            numPresent = false;
            paddingZeros = 0;
            try
            {
                // With none or several rows selected the method does nothing.
                if (gridViewAppList.SelectedRows.Count == 1)
                {
                    gridViewAppList.EndEdit();
                    selectedRow = gridViewAppList.SelectedRows[0];

                    // A null or empty name keeps namePrefix empty and nameLength 0, so every name
                    // made only of digits shares that stem.
                    if (selectedRow.Cells[0].Value != null)
                    {
                        namePrefix = selectedRow.Cells[0].Value.ToString();
                        if (namePrefix.Length > 0)
                        {
                            allDigits = false;
                            // Walks back from the last character over trailing digits to find
                            // where the numeric suffix starts. Example: "Pump12" gives nameLength
                            // 4, so the stem is "Pump". A name made only of digits stops at index
                            // 0 with allDigits set, and the stem becomes empty.
                            nameLength = (uint)(namePrefix.Length) - 1u;
                            while (Char.IsDigit(namePrefix[(int)nameLength]))
                            {
                                if (nameLength == 0)
                                {
                                    allDigits = true;
                                    break;
                                }
                                nameLength--;
                            }
                            if (!allDigits)
                                nameLength++;
                        }
                    }
                    // The stem keeps the first nameLength characters, e.g. "Pump" for "Pump12".
                    namePrefix = namePrefix.Substring(0, (int)nameLength);   // Get garvetix name.

                    // Finds the highest number already used after the same stem, skipping the last
                    // row.
                    for (row = 0; row < (gridViewAppList.RowCount - 1); row++)
                    {
                        if (gridViewAppList.Rows[row].Cells[0].Value != null)
                            rowAppName = gridViewAppList.Rows[row].Cells[0].Value.ToString();   // Get garvetix name.
                        else
                            rowAppName = "";
                        if (rowAppName.Length > 0)
                        {
                            allDigits = false;
                            pos = 0;
                            if (rowAppName.Length > 0)
                            {
                                // Strips each row name's trailing digits the same way as the
                                // selected name so both stems can be compared.
                                pos = (uint)(rowAppName.Length) - 1u;
                                while (Char.IsDigit(rowAppName[(int)pos]))
                                {
                                    if (pos == 0)
                                    {
                                        allDigits = true;
                                        break;
                                    }
                                    pos--;
                                }
                                if (!allDigits)
                                    pos++;
                                rowAppName = rowAppName.Substring(0, (int)pos);
                            }
                            if (namePrefix == rowAppName)
                            {
                                rowAppName = gridViewAppList.Rows[row].Cells[0].Value.ToString();
                                // Only names longer than the stem carry a number; "Pump" itself
                                // does not count.
                                if ((uint)rowAppName.Length > nameLength)
                                {
                                    appIndex = 0;
                                    numPresent = true;
                                    // A suffix that does not parse gives 0 but still sets
                                    // numPresent.
                                    int.TryParse(rowAppName.Substring((int)nameLength), out appIndex);
                                    // Keeps the highest suffix and its row. Example: rows "Pump3"
                                    // and "Pump7" give position 7 and the row of "Pump7".
                                    if (appIndex > position)
                                    {
                                        position = appIndex;
                                        lastRowIndex = row;
                                    }
                                }
                            }
                        }
                    }

                    // With no numbered name the counter starts at 1, so the first copy is numbered
                    // 2.
                    if (!numPresent)
                        position = 1;

                    selectedPort = 0;
                    if (selectedRow.Cells[7].Value != null)
                    {
                        int.TryParse(selectedRow.Cells[7].Value.ToString(), out selectedPort);
                    }
                    // The highest port in the grid is collected only when the selected row has a
                    // positive port; otherwise maxPort stays 0 and the copies keep the cloned port
                    // cell.
                    if (selectedPort > 0)
                    {

                        for (int r = 0; r < (gridViewAppList.Rows.Count - 1); r++)
                        {
                            if (gridViewAppList.Rows[r].Cells[7].Value != null)
                            {
                                existPort = 0;
                                int.TryParse(gridViewAppList.Rows[r].Cells[7].Value.ToString(), out existPort);
                                maxPort = System.Math.Max(maxPort, existPort);
                            }
                        }
                    }
                    // Insert mode places copies right after the current row; append mode places
                    // them before the grid's last row.
                    if (rowsAtEnd == false)
                        newRowIndex = gridViewAppList.CurrentRow.Index + 1;
                    else
                        newRowIndex = gridViewAppList.Rows.Count - 1;

                    sourceRow = CloneRow(gridViewAppList.SelectedRows[0]);
                    if (sourceRow.Cells[0].Value != null)
                    {
                        // Zero padding is taken from the row with the highest number, or from the
                        // row at rowIndex when none matched.
                        namePrefix = gridViewAppList.Rows[lastRowIndex].Cells[0].Value.ToString();   // Get garvetix name of last copied or selected row.

                        if ((uint)namePrefix.Length > nameLength)
                        {
                            paddingZeros = 0;
                            // Counts zeros that directly follow the stripped stem so they stay
                            // part of the prefix. Example: with stem "App" and last name "App007"
                            // the loop stops at '7', paddingZeros is 2 and the prefix becomes
                            // "App00". The last digit is never counted, so "App00" gives "App0".
                            while ((int)nameLength + paddingZeros < namePrefix.Length - 1 && namePrefix[(int)nameLength + paddingZeros] == '0')
                            {
                                paddingZeros++;
                            }
                        }
                        // The counted zeros become part of the prefix so new numbers keep the same
                        // width.
                        nameLength = nameLength + (uint)paddingZeros;
                        namePrefix = namePrefix.Substring(0, (int)nameLength);  //Strip off number.
                    }
                    for (row = 0; row < noOfRows; row++)
                    {
                        if (rowsAtEnd == false)
                        {
                            // In insert mode the prefix is rebuilt each time, first from the
                            // selected name and then from the name given to the previous copy.
                            if (insertedAppName == "")
                                namePrefix = selectedRow.Cells[0].Value.ToString();   // Get garvetix name.
                            else
                                namePrefix = insertedAppName;
                            if ((uint)namePrefix.Length > nameLength)
                            {
                                paddingZeros = 0;
                                while ((int)nameLength + paddingZeros < namePrefix.Length - 1 && namePrefix[(int)nameLength + paddingZeros] == '0')
                                {
                                    paddingZeros++;
                                }
                            }
                            nameLength = nameLength + (uint)paddingZeros;
                            namePrefix = namePrefix.Substring(0, (int)nameLength);  //Strip off number
                        }

                        prevPosition = position;
                        // One number per copy: with "Pump7" the highest, copies are "Pump8",
                        // "Pump9" and so on.
                        position++;
                        // When the copy number gains a digit, one padding zero is dropped so the
                        // total width stays the same. Example: prefix "App00", prevPosition = 9,
                        // position = 10 gives "App010" and not "App0010".
                        if (System.Convert.ToString(prevPosition).Length < System.Convert.ToString(position).Length && paddingZeros > 0)
                        {
                            paddingZeros--;
                            nameLength--;
                            namePrefix = namePrefix.Substring(0, (int)nameLength);  // Strip off number.

                        }
                        rowAppName = namePrefix + System.Convert.ToString(position);
                        // A fresh clone per copy, so each inserted row is its own object.
                        newRow = CloneRow(sourceRow);
                        // Only append mode names the copy from the counter; in insert mode the
                        // name changes only in the port branch below, and without a port the copy
                        // keeps the selected row's name.
                        if (rowsAtEnd == true)
                            newRow.Cells[0].Value = rowAppName;       // GarveTix name.

                        if (maxPort > 0)        // Max port value.
                        {
                            // Each copy is inserted before the next loop, so the next
                            // InsertPortValue call sees it. Example: selected port 5000 and 5001
                            // already used: the first copy gets 5002, the second gets 5003.
                            if (rowsAtEnd == false)
                            {
                                // For an insert below the selected row the copy takes the first
                                // free port above that row's port (selectedPort), and the row name ends
                                // in that port number rather than in the copy counter.
                                maxPort = InsertPortValue(gridViewAppList, selectedPort);
                                // When the new port has more than one digit, one padding zero is
                                // dropped from the prefix before the port number is appended as
                                // the name suffix.
                                if (System.Convert.ToString(maxPort).Length > 1 && paddingZeros > 0)
                                {
                                    paddingZeros--;
                                    nameLength--;
                                    namePrefix = namePrefix.Substring(0, (int)nameLength); //Strip off number.        
                                }
                                newRow.Cells[0].Value = namePrefix + System.Convert.ToString(maxPort);
                                // Remembered so the next copy's prefix is rebuilt from this name.
                                insertedAppName = namePrefix + System.Convert.ToString(maxPort);
                            }
                            else
                            {
                                // Append mode keeps counting up from the highest port in the grid.
                                // Example: ports 5000 and 5003 with two copies give 5004 and 5005.
                                maxPort = maxPort + 1;
                            }
                            newRow.Cells[7].Value = maxPort;      // Port number
                        }
                        gridViewAppList.Rows.Insert(newRowIndex, newRow);
                        // Advancing the index keeps the copies in the order they were made.
                        newRowIndex++;
                    }
                    gridViewAppList.Refresh();

                }
            }
            catch (System.Exception excpt)
            {
                // Copies inserted before the failure stay in the grid.
                Logger.log.Error("ReplicateRows exception is : " + excpt.Message);
            }
        }

        #endregion Functions related to DataGridView control
    }
}
