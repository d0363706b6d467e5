namespace BririTro
{
    /// <summary>
    /// The root element of an .xml application list, as TalFileSave writes it.
    /// </summary>
    public class TAL
    {
        [System.Xml.Serialization.XmlAttribute(CConstants.XML_VERSION_ATTR)]
        public string VERSION;

        [System.Xml.Serialization.XmlElement(CConstants.XML_APPLICATION)]
        public TALApplication[] Application;
    }

    /// <summary>
    /// One Application element. Its Id attribute and Debug element are not read.
    /// </summary>
    public class TALApplication
    {
        public string AppName;
        public string FileName;
        public string Protocol;
        public string ReStartCount;
        public string NoLimit;
        public string LogOutput;
        public string AppendToFile;
        public string Port;
        public string P1;
        public string P2;
        public string P3;
        public string P4;
        public string P5;
        public string P6;
        public string P7;
        public string P8;
        public string P9;
    }
}
