/*
 * Keeps a single shared list of scale settings (address, IP, transmit and receive ports, model,
 * log path, PC IP, icon) and stores it as XML in config.xml in the application's startup folder.
 * Callers fill the list through AddScale or LstScales, then Guardar writes the whole list and
 * Cargar replaces the list with what the file holds. Calling Guardar before Cargar overwrites the
 * file with only the entries in memory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.IO;
namespace SYVELIN
{
    public class DalbebexScaleClass : XmlSerializer
    {

        static string path = Application.StartupPath + "\\config.xml";
        private string nameScale;
        private int masterAddress;
        private string ipAddress;
        private int txPort;
        private int rxPort;
        private int model;

        private string logsPath;

        public string LogsPath
        {
            get
            {
                return logsPath;
            }
            set
            {
                logsPath = value;
            }
        }

        private string ipPC;

        public string IPPC
        {
            get
            {
                return ipPC;
            }
            set
            {
                ipPC = value;
            }
        }

        private string strIcon;

	    public string StrIcon
	    {
		    get {return strIcon ;}
		    set {strIcon = value ;}
	    }
        /// <summary>
        /// Shared by every instance; because Cargar and the LstScales setter assign a new list,
        /// references taken earlier keep pointing at the old one.
        /// </summary>
        private static List<DalbebexScaleClass> lstScales = new List<DalbebexScaleClass>();

	    static public List<DalbebexScaleClass> LstScales
	    {
		    get {return lstScales ;}
		    set {lstScales = value;}
	    }
        public string NameScale
        {
            get { return nameScale; }
            set { nameScale = value; }
        }
        public int MasterAddress
        {
            get { return masterAddress; }
            set { masterAddress = value; }
        }
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }
        public int TxPort
        {
            get { return txPort; }
            set { txPort = value; }
        }
        public int RxPort
        {
            get { return rxPort; }
            set { rxPort = value; }
        }
        public int Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create each scale while
        /// deserializing.
        /// </summary>
        public DalbebexScaleClass()
        { 
        }

        /// <summary>
        /// NameScale, LogsPath, IPPC and StrIcon are not set here and stay null until assigned.
        /// </summary>
        public DalbebexScaleClass(int masterAddress, string ipAddress, int txPort, int rxPort, int model)
        {
            this.masterAddress = masterAddress;
            this.ipAddress = ipAddress;
            this.txPort = txPort;
            this.rxPort = rxPort;
            this.model = model;
        }


        /// <summary>
        /// Contains uses Equals, which this class does not override, so two separately built scales
        /// with identical values are both added.
        /// </summary>
        public static void AddScale(DalbebexScaleClass scale)
        {
            if (!lstScales.Contains(scale))
            {
                lstScales.Add(scale);
            }
        }

        public static void Guardar()
        {
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                
            }
            
            XmlSerializer serializer = new XmlSerializer(typeof(List<DalbebexScaleClass>));

            // StreamWriter on an existing path truncates it, so the file ends up holding exactly
            // the current list.
            TextWriter writer = new StreamWriter(path);
            serializer.Serialize(writer, lstScales);
            writer.Close();
        }

        public static void Cargar()
        {
            // With no file, any scales already in the list are discarded, not kept.
            if (!File.Exists(path))
            {
                lstScales = new List<DalbebexScaleClass>();
                return;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(List<DalbebexScaleClass>));

            TextReader reader = new StreamReader(path);
            // The reader is closed even when the file cannot be read, so it is not left locked.
            try
            {
                // The previous list is replaced only if deserialization succeeds.
                lstScales = (List<DalbebexScaleClass>)serializer.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
        }


        


    }
}
