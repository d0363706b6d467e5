/*
 * Defines fixed strings and numbers for the program: a registry path, recent-file list limits,
 * protocol codes, log-output choices, message texts and captions, XML element and attribute names
 * and the help file location. It also defines an enum that gives each grid column a fixed index.
 * The struct has no instance fields, so its members are read as CConstants.NAME, and their values
 * are built into any code that uses them.
 */
namespace BririTro
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Collections.Generic;
    using System.Resources;
    public struct CConstants
    {
        /// <summary>
        /// The doubled backslash in the source becomes one backslash in the string, so the value
        /// reads SOFTWARE, a backslash, then the rest of the path.
        /// </summary>
        public const string REGISTRY_KEY_VALUE = "SOFTWARE\\garviRio\\GarveTix Line List Editor";
        /// <summary>
        /// The default of 6 must stay no greater than this maximum of 20.
        /// </summary>
        public const Int32 MAX_MRULIST_VALUE = 20;
        public const Int32 DEFAULT_MRULIST_VALUE = 6;

        public const string APP_NAME = "GarveTix Line List";

        public const string TAL_VERSION = "TAL Version:";
        /// <summary>
        /// This equals TAL_VERSION followed by a space and XML_VERSION_VALUE, so all three must
        /// change together.
        /// </summary>
        public const string TAL_VERSION_NO = "TAL Version: 004";

        public const string YES = "Y";
        public const string NO = "N";
        public const string LOG_OUTPUT_EVENTS = "All events";
        public const string LOG_OUTPUT_ERR_ONLY = "Errors Only";
        /// <summary>
        /// The value ends with a space, so any text appended to it comes after that space.
        /// </summary>
        public const string FILE_HISTORY = "FILEHISTORY ";
 
        public const string DGV_HEIGHT = "Height";
        public const string DGV_WIDTH = "Width";
        public const string DGV_TOP = "Top";
        public const string DGV_LEFT = "Left";

        public const string PROTOCOL_1 = "nocc";
        public const string PROTOCOL_2 = "fgd0";
        public const string PROTOCOL_3 = "gds0";
        public const string PROTOCOL_4 = "isd0";
        public const string PROTOCOL_5 = "lps0";
        public const string PROTOCOL_6 = "mfc0";
        public const string PROTOCOL_7 = "ops0";
        public const string PROTOCOL_8 = "sip0";
        public const string PROTOCOL_9 = "wnk0";
        public const string PROTOCOL_10 = "wnk1";

        /// <summary>
        /// These two hold the same strings as LOG_OUTPUT_ERR_ONLY and LOG_OUTPUT_EVENTS, so a value
        /// compared against either pair matches.
        /// </summary>
        public const string LOGOUTPUT_1 = "Errors Only";
        public const string LOGOUTPUT_2 = "All events";

        public const string INVALID_CELL_MSG = "This field must have a value. TAL file has not been written to disk.";
        public const string INVALID_CELL_CAPTION = "Save File halted";
        public const string EMPTY_FILE_MSG = "file";
        /// <summary>
        /// The message contains a line break, and FILE_SAVE_QUESTION supplies the closing question
        /// mark.
        /// </summary>
        public const string FILE_SAVE_CHANGE = "Save changes to \n";
        public const string FILE_SAVE_QUESTION = "?";
        public const string FILE_SAVE_CAPTION = "Confirm";

        public const string XML_ROOT_ELEMENT = "TAL";
        public const string XML_VERSION_ATTR = "VERSION";
        public const string XML_VERSION_VALUE = "004";
        public const string XML_APPLICATION = "Application";
        public const string XML_APPID = "Id";
        public const string XML_DEBUG_ELEMENT = "Debug";
        public const string XML_DEBUG_VALUE = "-ZA";
        public const string XML_APPNAME_ELEMENT = "AppName";
        public const string XML_FILENAME_ELEMENT = "FileName";
        public const string XML_PROTOCOL_ELEMENT = "Protocol";
        public const string XML_RESTART_ELEMENT = "ReStartCount";
        public const string XML_NOLIMIT_ELEMENT = "NoLimit";
        public const string XML_LOGOUTPUT_ELEMENT = "LogOutput";
        public const string XML_APPEND_ELEMENT = "AppendToFile";
        public const string XML_PORT_ELEMENT = "Port";
        public const string XML_P_ELEMENT = "P";

        public const string HELP_FILE = "Garvetix.chm";
        public const string HELP_TOPIC = "/serverconfig_linelist.htm";
        /// <summary>
        /// This text repeats HELP_FILE and HELP_TOPIC joined by a colon, but in lower case, so it
        /// must be edited by hand if either changes.
        /// </summary>
        public const string HELP_ERR_MSG = "Cannot open the file: garvetix.chm:/serverconfig_linelist.htm.";
        public const string HELP_ERR_MSG_CAPTION = "Help";

        public const string RECOUNT_ERR_MSG = "Value must be an integer greater than 0";
        public const string RECOUNT_ERR_MSG_CAPTION = "Restart Count";

        public const string NAME_ERR_MSG_CAPTION = "Application Name";
        /// <summary>
        /// {0} is a composite-format placeholder, so string.Format must supply the length limit
        /// here.
        /// </summary>
        public const string NAME_ERR_MSG = "Application name can be at most {0} characters and will be truncated at the server";

        /// <summary>
        /// Like FILE_HISTORY, this value ends with a space before any appended text.
        /// </summary>
        public const string COL_WIDTH = "ColWidth ";

        public const string MRUListCount = "MRUListCount";
        public const string RENUMBER_MSG_CAPTION = "Renumber IVR port";
        public const string RENUMBER_MSG = "Resultant port set will conflict with another port outside the range. Renumber IVR port operation aborted";
    }
    /// <summary>
    /// The values run from 0 to 16 with no gaps, giving 17 columns, and P1 to P9 take indices 8 to
    /// 16, so DGV_P1 + 2 equals DGV_P3 (value 10).
    /// </summary>
    public enum DataGridViewColumnName
    {
        DGV_NAME = 0,
        DGV_FILE_NAME = 1,
        DGV_PROTOCOL = 2,
        DGV_RESTART_COUNT = 3,
        DGV_NO_LIMIT = 4,
        DGV_LOG_OUTPUT = 5,
        DGV_APPEND_FILE = 6,
        DGV_PORT = 7,
        DGV_P1 = 8,
        DGV_P2 = 9,
        DGV_P3 = 10,
        DGV_P4 = 11,
        DGV_P5 = 12,
        DGV_P6 = 13,
        DGV_P7 = 14,
        DGV_P8 = 15,
        DGV_P9 = 16
    }
}
