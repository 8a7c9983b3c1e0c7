/*
 * Holds the program's settings and working data in one lazily created instance that all screens
 * read and write. Scalar settings have setters; most lists have only getters, so callers change
 * those lists in place and every holder sees the change. SequenceData pairs a transaction name
 * with its server id.
 */
using System.Collections;
using System.Net;

namespace csExWB
{
    /// <summary>
    /// The program's shared state: sign-in details, the recorded steps, the URL filters and the
    /// choices made in the wizard.
    /// </summary>
    public class GlobalData
    {
        private static GlobalData instance = null;

        /// <summary>
        /// The instance is created on the first call, and the same object is returned on every
        /// later call.
        /// </summary>
        public static GlobalData getInstance()
        {
            if (instance == null)
            {
                instance = new GlobalData();
            }
            return instance;
        }

        private string hostName = "www.monitoring-service.example";
        /// <summary>
        /// The port defaults to 443.
        /// </summary>
        private int portNo = 443;
        /// <summary>
        /// The default of 10 matches the designer value of the save screen's poll field and lies
        /// within its range of 1 to 1440.
        /// </summary>
        private int pollInterval = 10;
        /// <summary>
        /// Unlike the lists below, this one can also be replaced through its setter.
        /// </summary>
        private ArrayList secondaryLocations = new ArrayList();
        /// <summary>
        /// These lists are created once with the instance; having no setters, their contents are
        /// changed in place.
        /// </summary>
        private ArrayList filteredURLs = new ArrayList();
        private ArrayList domainFilterList = new ArrayList();
        private ArrayList domainFilterSelectedList = new ArrayList();
        private ArrayList fileExtensionList = new ArrayList();
        private ArrayList fileExtensionSelList = new ArrayList();
        private ArrayList mimeExtnList = new ArrayList();
        private ArrayList mimeExtnSelList = new ArrayList();
        private Hashtable fileMimeMap = new Hashtable();

        /// <summary>1 saves a new sequence, 2 updates one (PreviewWizard.ActionType).</summary>
        public int ActionCode { get; set; }

        public string ApiKey { get; set; }

        public string EmailID { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public string HostName
        {
            get { return hostName; }
            set { hostName = value; }
        }

        public int PortNo
        {
            get { return portNo; }
            set { portNo = value; }
        }

        public bool UseHttps { get; set; }

        public int PollInterval
        {
            get { return pollInterval; }
            set { pollInterval = value; }
        }

        public string SaveSequenceName { get; set; }

        public string UpdateSequenceName { get; set; }

        public string UpdateSequenceID { get; set; }

        public string PrimaryLocation { get; set; }

        public ArrayList SecondaryLocations
        {
            get { return secondaryLocations; }
            set { secondaryLocations = value; }
        }

        /// <summary>The recorded steps (URLData) that passed the filters.</summary>
        public ArrayList FilteredURLs
        {
            // The live list is returned, so filling it here is what the comparison and save
            // screens later read.
            get { return filteredURLs; }
        }

        public ArrayList DomainFilterList
        {
            get { return domainFilterList; }
        }

        public ArrayList DomainFilterSelectedList
        {
            get { return domainFilterSelectedList; }
        }

        public ArrayList FileExtensionList
        {
            get { return fileExtensionList; }
        }

        public ArrayList FileExtensionSelList
        {
            get { return fileExtensionSelList; }
        }

        public ArrayList MimeExtnList
        {
            get { return mimeExtnList; }
        }

        public ArrayList MimeExtnSelList
        {
            get { return mimeExtnSelList; }
        }

        public Hashtable FileMimeMap
        {
            get { return fileMimeMap; }
        }

        /// <summary>The status code of the last server answer.</summary>
        public HttpStatusCode StatusCode { get; set; }
    }

    /// <summary>
    /// A stored transaction: its name and the server's id for it.
    /// </summary>
    public class SequenceData
    {
        public string SequenceName { get; set; }

        public string SequenceID { get; set; }

        public override string ToString()
        {
            // A SequenceData placed in a list or combo box is shown by its name.
            return SequenceName;
        }
    }
}
