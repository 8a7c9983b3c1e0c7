/*
 * Filters captured browser URLs and exchanges transaction data with a monitoring server through
 * url-encoded form posts. isUrlUseful applies a fixed reject list, then extension, response-header
 * MIME and host filters. The populate methods fill those filter lists in the shared GlobalData
 * singleton. Server calls check reachability with CheckForWebSiteConnectivity, post credentials
 * read from GlobalData, record the status code there, and parse XML, JSON or delimited text into
 * Hashtables or lists. Two XML builders serialize GlobalData.FilteredURLs for the save calls,
 * passing values through replaceSpecialCharacters. Login details are kept DES-encrypted in a
 * settings file beside the executable, and SaveToServer and getLocations report through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using csExWB;

namespace DemoApp
{


    /// <summary>
    /// Besides its static fields, the class keeps only the three event handler fields as its own
    /// state. Configuration, credentials, filter lists and captured URLs are read from and written
    /// to GlobalData, so two GeneralUtils objects would share everything except their event
    /// subscribers.
    /// </summary>
    class GeneralUtils
    {
        /// <summary>
        /// Backing field for getInstance. It is null until the first getInstance call, and being
        /// public it can also be read or replaced directly.
        /// </summary>
        public static GeneralUtils genUtil = null;
        /// <summary>
        /// Used as both the DES key and the IV by Encrypt and Decrypt. DES needs exactly 8 bytes
        /// for each, so any replacement must also encode to 8 ASCII bytes. Changing it makes
        /// passwords already saved in the settings file fail to decrypt, and
        /// ReadServerDetailsFromDisk then returns false.
        /// </summary>
        private static byte[] cryptoKey = Encoding.ASCII.GetBytes("CHANGEME");


        /// <summary>
        /// Declares the wininet.dll entry that splits a URL string into the parts laid out in
        /// URL_COMPONENTS. dwUrlLength gives the length of lpszUrl, and dwFlags passes wininet's
        /// option flags through unchanged.
        /// </summary>
        [DllImport("wininet.dll")]
        public static extern bool InternetCrackUrl(
String lpszUrl,
int dwUrlLength,
int dwFlags,
URL_COMPONENTS lpUrlComponents);


        /// <summary>
        /// Numbers mirror wininet's scheme values, so an nScheme read from URL_COMPONENTS maps
        /// straight onto these names; do not renumber them. Because FIRST shares 1 with FTP and
        /// LAST shares 10 with VBSCRIPT, Enum.ToString on 1 or 10 may print either of the two names
        /// that hold that value.
        /// </summary>
        public enum INTERNET_SCHEME : int
        {
            /// <summary>
            /// PARTIAL, UNKNOWN and DEFAULT (0) all lie below FIRST, so a range test from FIRST to
            /// LAST excludes them.
            /// </summary>
            INTERNET_SCHEME_PARTIAL = -2,
            INTERNET_SCHEME_UNKNOWN = -1,
            INTERNET_SCHEME_DEFAULT = (0),
            INTERNET_SCHEME_FTP = (1),
            INTERNET_SCHEME_GOPHER = (2),
            INTERNET_SCHEME_HTTP = (3),
            INTERNET_SCHEME_HTTPS = (4),
            INTERNET_SCHEME_FILE = (5),
            INTERNET_SCHEME_NEWS = (6),
            INTERNET_SCHEME_MAILTO = (7),
            INTERNET_SCHEME_SOCKS = (8),
            INTERNET_SCHEME_JAVASCRIPT = (9),
            INTERNET_SCHEME_VBSCRIPT = (10),
            INTERNET_SCHEME_RES = (11),
            /// <summary>
            /// FIRST and LAST are range markers. A loop from FIRST to LAST visits 1 through 10 and
            /// never reaches RES at 11.
            /// </summary>
            INTERNET_SCHEME_FIRST = (1),
            INTERNET_SCHEME_LAST = (10),
        }


        //http://msdn.microsoft.com/en-us/library/aa383966(VS.85).aspx
        public struct URL_COMPONENTS
        {
            /// <summary>
            /// Set this to Marshal.SizeOf of the struct before a call. The struct uses C#'s default
            /// sequential layout to match the native one, so fields must not be reordered, added or
            /// removed.
            /// </summary>
            public int dwStructSize;

            /// <summary>
            /// Each string field is followed by an int that carries that part's character count;
            /// the pairs must stay together in this order.
            /// </summary>
            public string lpszScheme;

            public int dwSchemeLength;

            /// <summary>
            /// The scheme as a number; read it through INTERNET_SCHEME above.
            /// </summary>
            public INTERNET_SCHEME nScheme;

            public string lpszHostName;

            public int dwHostNameLength;

            /// <summary>
            /// Port number as an int, unlike the other parts, which are strings.
            /// </summary>
            public int nPort;

            public string lpszUserName;

            public int dwUserNameLength;

            public string lpszPassword;

            public int dwPasswordLength;

            public string lpszUrlPath;

            public int dwUrlPathLength;

            public string lpszExtraInfo;

            public int dwExtraInfoLength;

        } // struct URL_COMPONENTS

        

        /// <summary>
        /// Callback type that getLocations uses to hand over the root TreeNode it built. The whole
        /// tree arrives in one call, after the request has finished or failed.
        /// </summary>
        public delegate void PopulateLocations(TreeNode rootNode);
        
        /// <summary>
        /// Callback type for SaveToServer's result. It receives the raw response body, or null when
        /// the server was unreachable or no response object came back.
        /// </summary>
        public delegate void ProcessSaveResult(string res);

        /// <summary>
        /// Callback type that SaveToServer uses for any exception raised while it builds, sends or
        /// reads the save request.
        /// </summary>
        public delegate void ProcessSaveException(Exception e);

        /// <summary>
        /// Invocation lists behind the three events. The accessors below replace them, and
        /// getLocations and SaveToServer invoke them directly. Each field is null while it has no
        /// subscriber.
        /// </summary>
        PopulateLocations populateLocationsHandler;
        ProcessSaveResult processSaveResultHandler;
        ProcessSaveException processSaveExceptionHandler;
        
        /// <summary>
        /// Custom add/remove accessors that keep subscriptions correct when threads race. Each pass
        /// reads the current list and builds a new one. CompareExchange stores the new list only if
        /// the field still holds what was read; otherwise another thread changed it, and the loop
        /// retries with the fresh value. Delegates are immutable, so a caller already invoking the
        /// old list is unaffected.
        /// </summary>
        public event PopulateLocations populateLocations
        {
            add
            {
                PopulateLocations prev, curr;
                do
                {
                    prev = populateLocationsHandler;
                    // Combine with a null prev returns value itself, so the first subscriber
                    // becomes the whole list.
                    curr = (PopulateLocations)Delegate.Combine(prev, value);
                }
                while (prev != System.Threading.Interlocked.CompareExchange(ref populateLocationsHandler, curr, prev));
            }
            remove
            {
                PopulateLocations prev, curr;
                do
                {
                    prev = populateLocationsHandler;
                    // Remove takes off the last occurrence of value. If value was never
                    // subscribed, the list comes back unchanged; removing the only handler leaves
                    // null.
                    curr = (PopulateLocations)Delegate.Remove(prev, value);
                }
                while (prev != System.Threading.Interlocked.CompareExchange(ref populateLocationsHandler, curr, prev));
            }
        }

        /// <summary>
        /// Same lock-free pattern over the save-result handler field. SaveToServer invokes this
        /// field without a null check, so a handler must be attached before that method runs.
        /// </summary>
        public event ProcessSaveResult processSaveResult             
        {
            add
            {
                ProcessSaveResult prev, curr;
                do
                {
                    prev = processSaveResultHandler;
                    curr = (ProcessSaveResult)Delegate.Combine(prev, value);
                }
                while (prev != System.Threading.Interlocked.CompareExchange(ref processSaveResultHandler, curr, prev));
            }
            remove
            {
                ProcessSaveResult prev, curr;
                do
                {
                    prev = processSaveResultHandler;
                    curr = (ProcessSaveResult)Delegate.Remove(prev, value);
                }
                while (prev != System.Threading.Interlocked.CompareExchange(ref processSaveResultHandler, curr, prev));
            }
        }


        /// <summary>
        /// Same pattern again for the exception callback, which SaveToServer invokes from its catch
        /// block.
        /// </summary>
        public event ProcessSaveException processSaveException
        {
            add
            {
                ProcessSaveException prev, curr;
                do
                {
                    prev = processSaveExceptionHandler;
                    curr = (ProcessSaveException)Delegate.Combine(prev, value);
                }
                while (prev != System.Threading.Interlocked.CompareExchange(ref processSaveExceptionHandler, curr, prev));
            }
            remove
            {
                ProcessSaveException prev, curr;
                do
                {
                    prev = processSaveExceptionHandler;
                    curr = (ProcessSaveException)Delegate.Remove(prev, value);
                }
                while (prev != System.Threading.Interlocked.CompareExchange(ref processSaveExceptionHandler, curr, prev));
            }
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards,
        /// for as long as genUtil is not reassigned. Subscribers must attach to this instance,
        /// because the events belong to the object and are raised on whichever instance
        /// SaveToServer or getLocations is called through.
        /// </summary>
        public static GeneralUtils getInstance()
        {

            if (genUtil == null)
            {
                genUtil = new GeneralUtils();
            }
            return genUtil;
        }



        /// <summary>
        /// Decides whether a captured URL is kept. The reject list runs first, and it also rejects
        /// a null URLData before anything dereferences it. A URL that System.Uri cannot parse is
        /// logged and kept, since the remaining filters need a Uri. Otherwise the URL must pass the
        /// extension, response-header and host filters in that order, and &amp;&amp; stops at the
        /// first rejection. Example: with .css selected, a parsable URL ending in .css fails the
        /// extension filter, and the other two filters never run.
        /// </summary>
        public bool isUrlUseful(URLData ud)
        {
            System.Uri uri = null;

            if (isUrlInWellKnownRejectedList(ud)) {
                return false;
            }

            try
            {
                uri = new Uri(ud.URL);
            }
            catch (UriFormatException e)
            {
                Logger.Log("Incorrect URL Format : " + ud.URL);
                Logger.Log("Exception Message : " + e.Message);
                Logger.Log("StackTrace : " + e.StackTrace);
                return true;
            }

            return ( isURLValidBasedOnFileExtension(uri)
                    && isUrlValidBasedOnResponseHeader(ud)
                    && isURLValidBasedOnDomain(uri));
        }

        /* Return false , if filter matches else return true */
        public bool isUrlValidBasedOnResponseHeader(URLData ud)
        {
            // No captured headers means there is nothing to match, so the URL passes.
            if (ud.ResponseHeaders == null)
            {
                return true;
            }
            string headers = ud.ResponseHeaders;
            // MimeExtnSelList is the selected subset that populateMimeExtensions fills. Only
            // selected entries filter, and the list is read from GlobalData on every call.
            ArrayList mimeList = GlobalData.getInstance().MimeExtnSelList;
            for (int i = 0, count = mimeList.Count; i < count; i++)
            {
                string mimeFilter = mimeList[i].ToString();
                // Plain substring search over the whole raw header text, so a filter matches
                // wherever it appears, in any header. With the filter image/png, a header block
                // containing Content-Type: image/png rejects the URL. The search is
                // case-sensitive.
                int index = headers.IndexOf(mimeFilter);
                if (index != -1)
                {
                    return false;
                }
            }
            return true;
        }



        /* returns false if domain filter matches */
        public bool isURLValidBasedOnDomain(System.Uri uri)
        {
            // Only the host name is tested; path and query play no part.
            string host = uri.Host;
            ArrayList domainFilters = GlobalData.getInstance().DomainFilterSelectedList;
            for (int i = 0, count = domainFilters.Count; i < count; i++)
            {
                string domainFilter = domainFilters[i].ToString();
                int index = host.IndexOf(domainFilter);
                if (index >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the text from a dot to the end of the string. For strings longer than five
        /// characters, only the last five are searched. Example: /img/a.jpeg (11 characters) is
        /// searched from index 6, the dot is at 6, and .jpeg comes back. /dir.v1/page searches only
        /// /page and returns empty. IndexOf returns the first dot in the window, so a.b.js gives
        /// .b.js. Strings of five or fewer characters are searched from the start, and empty is
        /// returned when no dot is found.
        /// </summary>
        private string getFileExtension(string fileName)
        {
            String dotSeparator = ".";
            int len = fileName.Length;
            int extensionStart = -1;
            if (len > 5)
            {
                extensionStart = fileName.IndexOf(dotSeparator, len - 5);
            }
            else
            {
                extensionStart = fileName.IndexOf(dotSeparator);
            }
            if (extensionStart == -1)
            {
                return "";
            }
            else
            {
                String extension = fileName.Substring(extensionStart, len - extensionStart);

                return extension;
            }
        }

        /// <summary>
        /// Compares the last 9 or 10 characters, lowercased, with blank.htm and blank.html.
        /// Example: /x/blank.html has 13 characters, Right(..., 10) gives blank.html, and the
        /// result is true. Names such as myblank.htm also match because only the tail is compared.
        /// Paths shorter than nine characters never match, because Right returns empty for them.
        /// </summary>
        private bool isURLBlankDotHtml(string urlPath)
        {
            if ( (Right(urlPath , 9).ToLower().Equals("blank.htm")) || Right(urlPath, 10).ToLower().Equals("blank.html") ) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the last rLen characters of str. Null in gives null out. An empty string, any
        /// string shorter than nine characters, or one shorter than rLen gives empty, whatever rLen
        /// is. Example: Right("/page/blank.htm", 9) gives blank.htm. The callers here pass only 9
        /// and 10.
        /// </summary>
        private string Right(string str, int rLen)
        {
            // its returns n chars from the right
            if (str == null)
                return null;
            if (str.Length == 0)
                return "";
            int len = str.Length;
            if (len < 9)
            {
                return "";
            }
            if (rLen > len)
                return "";
            return str.Substring(len - rLen, rLen);
        }


        /* Validate urls on file extension filter */
        public bool isURLValidBasedOnFileExtension(System.Uri uri)
        {
            // PathAndQuery includes the query, so everything from the first ? onward is cut off.
            // That keeps a query such as ?file=x.jpg from deciding the extension.
            string pathAndQuery = uri.PathAndQuery;
            if(pathAndQuery.IndexOf("?")>0)
            {
                pathAndQuery = pathAndQuery.Substring(0, pathAndQuery.IndexOf("?"));
            }

            // blank.htm and blank.html pages are dropped even though .htm is not in the extension
            // lists.
            if (isURLBlankDotHtml(pathAndQuery))
            {
                return false;
            }

            // The lowercased extension only tests whether an extension exists at all. A path with
            // no dot in its last five characters, such as /search/results, is kept without
            // consulting the list.
            string extension = getFileExtension(pathAndQuery).ToLower();

            if (extension.Length == 0)
            {
                return true;
            }

            ArrayList fileExtensions = GlobalData.getInstance().FileExtensionSelList;
            for (int i = 0, count = fileExtensions.Count; i < count; i++)
            {
                // Each selected extension is compared with EndsWith against the path as it stands,
                // not against the extracted extension. With .gif selected, /a/logo.gif is
                // rejected. Entries carry their leading dot, so .js rejects /app/main.js but not
                // /app/main.json.
                if (pathAndQuery.EndsWith(fileExtensions[i].ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same rejection rule as isUrlValidBasedOnResponseHeader but handles null
        /// differently. ResponseHeaders.Length is read before any check, so a null header string
        /// raises NullReferenceException. An empty string passes, because no filter is contained in
        /// it. Contains is an ordinal, case-sensitive test. isUrlUseful calls the other variant,
        /// not this one.
        /// </summary>
        public bool isUrlValidBasedOnResponseheader(URLData ud)
        {
            string responseHeader = "";
         
            if (ud.ResponseHeaders.Length > 0)
            {
                responseHeader = ud.ResponseHeaders;
            }
            
            ArrayList mimeList = GlobalData.getInstance().MimeExtnSelList;
            for (int i = 0; i < mimeList.Count; i++)
            {
                string mimeFilter = mimeList[i].ToString() ;
                if (responseHeader.Contains(mimeFilter))
                {
                    return false;
                }
            }
            return true;
        }

        /* returns true to reject the url */
        public bool isUrlInWellKnownRejectedList(URLData ud) {

            // Treating null as rejected lets isUrlUseful call this first and rely on ud being
            // non-null afterwards.
            if (ud == null)
            {
                return true;
            }
            // These two entries match only exactly and case-sensitively. They are URLs with an
            // empty host and port, and they are dropped before Uri parsing is tried.
            string[] wellKnownRejectedList = {"https://:/", "http://:/", };
            for (int i = 0; i < wellKnownRejectedList.Length; i++)
            {
                if (ud.URL.Equals(wellKnownRejectedList[i]))
                {
                    return true;
                }
            }
            // Substring match. It covers the exact request path that SaveToServer posts to, so
            // that call is dropped if it is captured along with the user's pages.
            if (ud.URL.Contains("/createurlsequence.do?actionmethod=createUrlSeq&type=newtool"))
            {
                return true;
            }
            if (ud.URL.Contains("/login/UserAction.do?execute=checkConfirmedAccount"))
            {
                return true;
            }
            // ADDED because the service help page occurs in most of the websites viewed 
            if (ud.URL.Equals("http://www.monitoring-service.example/help.jsp"))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Resets both the full domain list and the selected list to the same seven entries, in the
        /// same order, and discards any earlier selection. Entries are substrings for
        /// isURLValidBasedOnDomain, so google covers every host that contains that word.
        /// </summary>
        public void populateDomainFilterList()
        {
            ArrayList pageList = GlobalData.getInstance().DomainFilterList;
            pageList.Clear();
            pageList.Add("google");
            pageList.Add("facebook");
            pageList.Add("yahoo");
            pageList.Add("twitter");
            pageList.Add("getsmartcontent");
            pageList.Add("fbcdn.net");
            pageList.Add("youtube.com");
            // From here on the variable refers to DomainFilterSelectedList, and the adds below go
            // to that list, not the one above.
            pageList = GlobalData.getInstance().DomainFilterSelectedList;
            pageList.Clear();
            pageList.Add("google");
            pageList.Add("facebook");
            pageList.Add("yahoo");
            pageList.Add("twitter");
            pageList.Add("getsmartcontent");
            pageList.Add("fbcdn.net");
            pageList.Add("youtube.com");
        }

        /// <summary>
        /// Clears and refills both extension lists on every call, so selections made since the last
        /// call are lost. Entries keep their leading dot because isURLValidBasedOnFileExtension
        /// matches them with EndsWith on the path.
        /// </summary>
        public void populateFileExtensions()
        {
            ArrayList fileExtn = GlobalData.getInstance().FileExtensionList;
            fileExtn.Clear();
            fileExtn.Add(".gif");
            fileExtn.Add(".jpg");
            fileExtn.Add(".css");
            fileExtn.Add(".png");
            fileExtn.Add(".tif");
            fileExtn.Add(".bmp");
            fileExtn.Add(".pns");
            fileExtn.Add(".jps");
            fileExtn.Add(".flv");
            fileExtn.Add(".js");
            fileExtn.Add(".jpeg");
            fileExtn.Add(".au");
            fileExtn.Add(".avi");
            fileExtn.Add(".bin");
            fileExtn.Add(".bz");
            fileExtn.Add(".bz2");
            fileExtn.Add(".mp3");
            fileExtn.Add(".htc");
            // The variable now refers to FileExtensionSelList, so the selected list starts out
            // equal to the full list.
            fileExtn = GlobalData.getInstance().FileExtensionSelList;
            fileExtn.Clear();
            fileExtn.Add(".gif");
            fileExtn.Add(".jpg");
            fileExtn.Add(".css");
            fileExtn.Add(".png");
            fileExtn.Add(".tif");
            fileExtn.Add(".bmp");
            fileExtn.Add(".pns");
            fileExtn.Add(".jps");
            fileExtn.Add(".flv");
            fileExtn.Add(".js");
            fileExtn.Add(".jpeg");
            fileExtn.Add(".au");
            fileExtn.Add(".avi");
            fileExtn.Add(".bin");
            fileExtn.Add(".bz");
            fileExtn.Add(".bz2");
            fileExtn.Add(".mp3");
            fileExtn.Add(".htc");

        }

        /// <summary>
        /// Unlike the other populate methods, this one fills only once. When MimeExtnList already
        /// holds entries nothing happens, and MimeExtnSelList is cleared and reset only in the
        /// first-time branch, so later calls leave a user's MIME selection alone. Values are
        /// matched as substrings of raw headers, so image/jpeg also matches a header containing
        /// image/jpeg2000.
        /// </summary>
        public void populateMimeExtensions()
        {
            ArrayList mimeExtn = GlobalData.getInstance().MimeExtnList;
            if (mimeExtn.Count > 0)
            {
                //already loaded, no need to repopulate
            }
            else
            {
                mimeExtn.Add("image/gif");
                mimeExtn.Add("image/jpeg");
                mimeExtn.Add("image/pjpeg");
                mimeExtn.Add("image/x-jps");
                mimeExtn.Add("image/png");
                mimeExtn.Add("video/x-ms-asf");
                mimeExtn.Add("audio/basic");
                mimeExtn.Add("audio/x-au");
                mimeExtn.Add("video/avi");
                mimeExtn.Add("video/msvideo");
                mimeExtn.Add("video/x-msvideo");
                mimeExtn.Add("audio/midi");
                mimeExtn.Add("video/mpeg");
                mimeExtn.Add("audio/mpeg");
                mimeExtn.Add("text/javascript");
                mimeExtn.Add("text/css");
                mimeExtn.Add("application/x-javascript");
                mimeExtn.Add("application/javascript");
                mimeExtn.Add("application/ecmascript");
                
                // The variable now refers to the selected list, which starts out as a copy of the
                // full list.
                mimeExtn = GlobalData.getInstance().MimeExtnSelList;
                mimeExtn.Clear();
                mimeExtn.Add("image/gif");
                mimeExtn.Add("image/jpeg");
                mimeExtn.Add("image/pjpeg");
                mimeExtn.Add("image/x-jps");
                mimeExtn.Add("image/png");
                mimeExtn.Add("video/x-ms-asf");
                mimeExtn.Add("audio/basic");
                mimeExtn.Add("audio/x-au");
                mimeExtn.Add("video/avi");
                mimeExtn.Add("video/msvideo");
                mimeExtn.Add("video/x-msvideo");
                mimeExtn.Add("audio/midi");
                mimeExtn.Add("video/mpeg");
                mimeExtn.Add("audio/mpeg");
                mimeExtn.Add("text/javascript");
                mimeExtn.Add("text/css");
                mimeExtn.Add("application/x-javascript");
                mimeExtn.Add("application/javascript");
                mimeExtn.Add("application/ecmascript");
            }
        }
        // Utility method to populate mime types.
        public void populateFileMimeMap()
        {
            // Keys are lowercase extensions including the dot. The table is cleared first because
            // Hashtable.Add throws ArgumentException on a key already present, so a second call
            // would otherwise fail at .gif. Every key below appears once, and any new entry must
            // not repeat one.
            Hashtable fileMimeMap = GlobalData.getInstance().FileMimeMap;
            fileMimeMap.Clear();
            fileMimeMap.Add(".gif", "image/gif");
            fileMimeMap.Add(".png", "image/png");
            fileMimeMap.Add(".3dm", "x-world/x-3dmf");
            fileMimeMap.Add(".3dmf", "x-world/x-3dmf");
            fileMimeMap.Add(".acgi", "text/htm");
            fileMimeMap.Add(".ai", "application/postscript");
            fileMimeMap.Add(".aif", "audio/aiff");
            fileMimeMap.Add(".aifc", "audio/aiff");
            fileMimeMap.Add(".asm", "text/x-asm");
            fileMimeMap.Add(".au", "audio/basic");
            fileMimeMap.Add(".avi", "video/avi");
            fileMimeMap.Add(".avs", "video/avs-video");
            fileMimeMap.Add(".bin", "application/mac-binary");
            fileMimeMap.Add(".bm", "image/bmp");
            fileMimeMap.Add(".bmp", "image/bmp");
            fileMimeMap.Add(".class", "application/java");
            fileMimeMap.Add(".com", "text/plain");
            fileMimeMap.Add(".css", "text/css");
            fileMimeMap.Add(".def", "text/plain");
            fileMimeMap.Add(".doc", "application/msword");
            fileMimeMap.Add(".dwg", "image/x-dwg");
            fileMimeMap.Add(".exe", "application/octet-stream");
            fileMimeMap.Add(".gz", "application/x-compressed");
            fileMimeMap.Add(".gzip", "application/x-gzip");
            fileMimeMap.Add(".htm", "text/htm");
            fileMimeMap.Add(".htmls", "text/htm");
            fileMimeMap.Add(".htx", "text/htm");
            fileMimeMap.Add(".ico", "image/x-icon");
            fileMimeMap.Add(".jfif", "image/jpeg");
            fileMimeMap.Add(".jpe", "image/jpeg");
            fileMimeMap.Add(".jpeg", "image/jpeg");
            fileMimeMap.Add(".jpg", "image/jpeg");
            fileMimeMap.Add(".jps", "image/x-jps");
            fileMimeMap.Add(".js", "application/x-javascript");
            fileMimeMap.Add(".mid", "audio/midi");
            fileMimeMap.Add(".midi", "audio/x-midi");
            fileMimeMap.Add(".mp2", "audio/mpeg");
            fileMimeMap.Add(".mp3", "audio/mpeg3");
            fileMimeMap.Add(".mpeg", "video/mpeg");
            fileMimeMap.Add(".mpg", "video/mpeg");
            fileMimeMap.Add(".nif", "image/x-niff");
            fileMimeMap.Add(".niff", "image/x-niff");
            fileMimeMap.Add(".pas", "text/pasca");
            fileMimeMap.Add(".pct", "image/x-pict");
            fileMimeMap.Add(".pcx", "image/x-pcx");
            fileMimeMap.Add(".pic", "image/pict");
            fileMimeMap.Add(".pict", "image/pict");
            fileMimeMap.Add(".pkg", "application/x-newton-compatible-pkg");
            fileMimeMap.Add(".pnm", "image/x-portable-anymap");
            fileMimeMap.Add(".pps", "application/mspowerpoint");
            fileMimeMap.Add(".ppt", "application/powerpoint");
            fileMimeMap.Add(".py", "text/x-script.phyton");
            fileMimeMap.Add(".qt", "video/quicktime");
            fileMimeMap.Add(".qif", "image/x-quicktime");
            fileMimeMap.Add(".ra", "audio/x-realaudio");
            fileMimeMap.Add(".ram", "audio/x-pn-realaudio");
            fileMimeMap.Add(".ras", "image/cmu-raster");
            fileMimeMap.Add(".rgb", "image/x-rgb");
            fileMimeMap.Add(".rmi", "audio/mid");
            fileMimeMap.Add(".s3m", "audio/s3m");
            fileMimeMap.Add(".sh", "application/x-sh");
            fileMimeMap.Add(".shtm", "text/htm");
            fileMimeMap.Add(".snd", "audio/basic");
            fileMimeMap.Add(".svf", "image/x-dwg");
            fileMimeMap.Add(".swf", "application/x-shockwave-flash");
            fileMimeMap.Add(".tar", "application/x-tar");
            fileMimeMap.Add(".text", "text/plain");
            fileMimeMap.Add(".tgz", "application/x-compressed");
            fileMimeMap.Add(".tif", "image/tiff");
            fileMimeMap.Add(".tiff", "image/tiff");
            fileMimeMap.Add(".wav", "audio/wav");
            fileMimeMap.Add(".xla", "application/exce");
            fileMimeMap.Add(".xlb", "application/x-exce");
            fileMimeMap.Add(".xlc", "application/exce");
            fileMimeMap.Add(".xld", "application/exce");
            fileMimeMap.Add(".xlk", "application/exce");
            fileMimeMap.Add(".xls", "application/exce");
            fileMimeMap.Add(".xlt", "application/exce");
            fileMimeMap.Add(".xm", "text/xm");
            fileMimeMap.Add(".zip", "application/x-compressed");
        }


        /// <summary>
        /// Fetches the URL list of one saved transaction over HTTPS, using the EmailID/Password
        /// pair. There are three possible results. An empty list means the reachability check
        /// failed or the reply held no URL elements. A filled list holds each URL element's text in
        /// document order. Null means something threw, including a non-XML reply or an HTTP error
        /// status. Callers must test for null before using Count.
        /// </summary>
        public ArrayList GetUrlsForTransaction(string transactionName)
        {



            Logger.Log("GetUrlsForTransaction method called ");
            string userName = GlobalData.getInstance().EmailID;
            string password = GlobalData.getInstance().Password;
            string res = null;
            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();

            // The name is encoded once here and appended as it is below, so it must not be encoded
            // again.
            transactionName = HttpUtility.UrlEncode(transactionName);

            ArrayList urlList = new ArrayList();
            HttpWebResponse response = null;
            try
            {
                // Always HTTPS, whatever UseHttps says, unlike the calls that build protocolType.
                String urlString = "https://" + hostname + ":" + port + "/webapp/getTransactionDetails";
                

                // The probe targets only the scheme, host and port. It can retry five times and
                // may show the proxy login form, so this call can block for a while.
                if (!CheckForWebSiteConnectivity("https://" + hostname + ":" + port))
                {
                    Logger.Log("GetUrlsForTransaction :: Returning empty list because proxy problem in CheckForWebSiteConnectivity . . ");
                    return urlList;
                }

                // SecurityProtocol is a process-wide static, so this setting also applies to every
                // later request in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // Form fields are username, password and seqname. The first two are encoded here,
                // and seqname was encoded above.
                string postData = "username=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password) + "&seqname=" + transactionName;

                byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must be the byte count, not the character count. UTF-8 turns each
                // non-ASCII character into two or more bytes.
                httpRequest.ContentLength = data.Length;
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                Logger.Log("GetUrlsForTransaction : post Data write Successful ");


                // The using statement assigns the outer response variable. If an exception escapes
                // the using body, the finally block can still see and close the response;
                // exceptions from that extra Close are swallowed.
                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
                    // Every server call stores its status in GlobalData.StatusCode, so the value
                    // reflects whichever request finished last, including reachability probes.
                    GlobalData.getInstance().StatusCode = response.StatusCode;

                    SendErrorXML();
                    Logger.Log("GetUrlsForTransaction : response Status Code : " + response.StatusCode);
                    System.Diagnostics.Debug.WriteLine("GeneralUtils.URLSForTransaction:: " + response.StatusCode);
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            res = respReader.ReadToEnd();
                            Logger.Log("GeneralUtils.URLSForTransaction:: Response Received  " + res);

                            XmlDocument xdoc = new XmlDocument();
                            // With XmlResolver set to null, the parser does not fetch external
                            // DTDs or entities named in the reply.
                            xdoc.XmlResolver = null;
                            xdoc.LoadXml(res);
                            // GetElementsByTagName searches the whole document by exact,
                            // case-sensitive name. URL elements at any depth are collected, and
                            // url elements are not.
                            XmlNodeList nodes = xdoc.GetElementsByTagName("URL");
                            for (int i = 0; i < nodes.Count; i++)
                            {
                                XmlNode node = nodes.Item(i);
                                urlList.Add(node.InnerText);
                            }
                        }
                    }
                }
            }

            catch (System.Exception e)
            {
                Logger.Log("Exception " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("Exception " + e.Message + " StackTrace : " + e.StackTrace);
                // The caller sees null, not an empty list, as the sign of failure.
                urlList = null;
            }

            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            if (urlList != null)
            {
                Logger.Log("GetUrlsForTransaction : returning urlList  " + urlList.Count );
            }


            return urlList;

        }


        public void SendErrorXML()
        {
        }

        /// <summary>
        /// Joins the URLs in GlobalData.FilteredURLs, putting :-: before each one. URLs a and b
        /// give :-:a:-:b, and no URLs give an empty string. Splitting on :-: with empty entries
        /// removed, as LoadUrlsForTransaction does with its reply, yields the URLs back. Any
        /// exception makes the result an empty string.
        /// </summary>
        public string createErrorXML()
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                string UserName = GlobalData.getInstance().EmailID;
                string Password = GlobalData.getInstance().Password;
                int statusCode = (int)GlobalData.getInstance().StatusCode;

                String TraceString = Logger.GetErrorString();




                if (GlobalData.getInstance().FilteredURLs.Count > 0)
                {
                    for (int j = 0, count = GlobalData.getInstance().FilteredURLs.Count; j < count; j++)
                    {
                        // FilteredURLs must hold URLData objects. Any other element type makes
                        // this cast throw, and the whole method then returns an empty string.
                        URLData ud = (URLData)GlobalData.getInstance().FilteredURLs[j];
                        builder.Append(":-:");
                        builder.Append(ud.URL);
                    }
                }
            }
            catch (Exception e)
            {
				
                Logger.Log("Exception while creating Error XML Message : " + e.Message + " StackTrace : " + e.StackTrace);
                return "";
            }
            return builder.ToString();
        }



        //Get Transaction Names and corresponding MonitorID
        public Hashtable GetTransactionNames()
        {
            // Lists the account's transactions over HTTPS with the EmailID/Password pair. On
            // success the table holds two parallel ArrayLists: keys with names and values with
            // monitor IDs, where index i of one belongs to index i of the other. An unreachable
            // server gives an empty table with neither key, and any exception gives null, so
            // callers must check for both cases before indexing.
            Logger.Log("GetTransactionNames : method called ");
            String userName = GlobalData.getInstance().EmailID;
            String password = GlobalData.getInstance().Password;
            String res = null;
            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();



            Hashtable ht = new Hashtable();

            HttpWebResponse response = null;
            try
            {
                // Always HTTPS, with the same fixed path prefix as GetUrlsForTransaction.
                String urlString = "https://" + hostname + ":" + port + "/webapp/getAllTransactions";
                


                if (!CheckForWebSiteConnectivity("https://" + hostname + ":" + port))
                {
                    Logger.Log("GetTransactionNames :: Returning empty list because proxy problem in CheckForWebSiteConnectivity . . ");
                    return ht;
                }
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string postData = "username=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password);

                byte[] data = UTF8Encoding.UTF8.GetBytes(postData);


                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                Logger.Log("GetTransactionNames ::  Successfully wrote postData ");


                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
					
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GeneralUtils.GetTransactionNames :: Http Response Status Code " + response.StatusCode);
                    SendErrorXML();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            res = respReader.ReadToEnd();
                            System.Diagnostics.Debug.WriteLine("Get Transaction Names : " + res);

                            XmlDocument xdoc = new XmlDocument();
                            xdoc.XmlResolver = null;
                            xdoc.LoadXml(res);
                            // Each TRANSACTION element is read for its first NAME and its first
                            // MONITORID descendant.
                            XmlNodeList nodes = xdoc.GetElementsByTagName("TRANSACTION");

                            ArrayList transList = new ArrayList();
                            ArrayList monitorIDs = new ArrayList();
                            for (int i = 0; i < nodes.Count; i++)
                            {
                                XmlNode node = nodes.Item(i);
                                XmlElement elem = (XmlElement)node;
                                XmlNode nameData = elem.GetElementsByTagName("NAME").Item(0);
                                XmlNode monitorData = elem.GetElementsByTagName("MONITORID").Item(0);
                                // A transaction lacking either child is skipped entirely, which
                                // keeps the two lists the same length and aligned. Example: three
                                // TRANSACTION elements where the second has no MONITORID give two
                                // names and two IDs.
                                if ((nameData != null) && (monitorData != null))
                                {
                                    transList.Add(nameData.InnerText);
                                    monitorIDs.Add(monitorData.InnerText);
                                }
                            }
                            // ht starts empty on this path, so each Add here adds a new key.
                            ht.Add("keys", transList);
                            ht.Add("values", monitorIDs);
                            Logger.Log("GetTransactionNames : received transaction count : " + transList.Count);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.Log("Exception "  + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("Exception " + e.Message + " StackTrace : " + e.StackTrace);
                ht = null;
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return ht;



        }

        
        //POST Details of URLs to Server and Update URLSequence
        public Hashtable UpdateSequence()
        {
            // Replaces the URL sequence of the transaction named by GlobalData.UpdateSequenceName
            // with the current FilteredURLs. It uses HTTP or HTTPS according to UseHttps and
            // authenticates with UserName, not EmailID. The result table has Status Success,
            // Failed or Exception, a localized Desc, and StackTrace on exceptions. An unreachable
            // server returns an empty table, which callers must treat as a failure without a
            // Status key.
            Logger.Log("UpdateSequence method called ");

            Hashtable returnHashTable = new Hashtable();
            string res = null;

            String userName = GlobalData.getInstance().UserName;
            String password = GlobalData.getInstance().Password;

            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();
            string tranName = GlobalData.getInstance().UpdateSequenceName;
            bool useHttps = GlobalData.getInstance().UseHttps;
            string pollInterval = GlobalData.getInstance().PollInterval.ToString();
            // Only the scheme follows UseHttps; host and port are used as configured in both
            // cases.
            string protocolType = (useHttps == true) ? "https://" : "http://";
            HttpWebResponse response = null;

            try
            {
                String urlString = protocolType + hostname + ":" + port + "/createurlsequence.do?actionmethod=updateUrlSeq";

                if (!CheckForWebSiteConnectivity(protocolType + hostname + ":" + port))
                {
                    Logger.Log("UpdateSequence  :: returning empty hashtable because of proxy problem ");
                    return returnHashTable;
                }

                System.Diagnostics.Debug.WriteLine("URL : " + urlString);

                // The XML is built before the request, from whatever FilteredURLs holds at that
                // moment.
                string generatedXML = getInstance().GenerateAPMSaveXML();

                // seqinfo is appended without UrlEncode. The builder has already turned &, <, >
                // and " into %26-prefixed text, which the server's form decoding turns into XML
                // entities. Example: an address a&b travels as a%26amp;b and decodes to a&amp;b.
                // UpdateSequenceName is sent as the transactionID field, and pollinterval goes
                // unencoded because it is a number.
                string postData = "version=6.0.3&username=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password) + "&transactionID=" + HttpUtility.UrlEncode(tranName) + "&pollinterval=" + pollInterval + "&seqinfo=" + generatedXML;

                // Skipped for plain HTTP, though CheckForWebSiteConnectivity has already set the
                // same process-wide value.
                if (useHttps)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                Logger.Log("UpdateSequence : successfully wrote post Data ");

                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GeneralUtils.UpdateSequence :: Https Response Status Code " + response.StatusCode);
                    SendErrorXML();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            res = respReader.ReadToEnd();
                            Logger.Log("GeneralUtils.UpdateSequence Response Received : " + res);

                            // HttpWebRequest throws a WebException for 4xx and 5xx replies, so
                            // those reach the catch block as Exception. This test separates 200
                            // from the remaining status codes that do not throw.
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                Logger.Log("GeneralUtils.UpdateSequence : Transaction updated successfully");
                                returnHashTable.Add("Status", "Success");
                                returnHashTable.Add("Desc", TranslationManager.GetString("apm.PreviewSave.updateTransaction.updateurlsequence.success.Text"));
                                
                            }
                            else
                            {
                                Logger.Log("GeneralUtils.UpdateSequence : Error occurred while updating urls in transaction ");
                                returnHashTable.Add("Status", "Failed");
                                returnHashTable.Add("Desc", string.Format("{0} : {1}", TranslationManager.GetString("apm.PreviewSave.updateTransaction.updateurlsequence.failed.Text"), response.StatusDescription));
                                
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine("GeneralUtils.UpdateSequence :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.Log("GeneralUtils.UpdateSequence :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("GeneralUtils.UpdateSequence :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                // Status Exception is kept apart from Failed, so callers can tell a thrown error
                // from a non-200 reply. Desc carries the exception message.
                returnHashTable.Add("Status", "Exception");
                returnHashTable.Add("Desc", string.Format("{0} : {1}", TranslationManager.GetString("apm.PreviewSave.updateTransaction.updateurlsequence.failed.Text"), e.Message));
                returnHashTable.Add("StackTrace", e.StackTrace);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception )
                    {
                    }
                }
            }
            return returnHashTable;
        }


        //Post Details of URLs to Server
        public Hashtable SaveToAPMServer()
        {
            // Creates a new transaction named GlobalData.SaveSequenceName from FilteredURLs. The
            // request shape and result table are the same as in UpdateSequence, but the name goes
            // in the transactionname field. An unreachable server yields Status Failed with a
            // localized message rather than an empty table.
            Logger.Log("SaveToAPMServer method called ");

            Hashtable returnHashTable = new Hashtable();
            string res = null;
            String userName = GlobalData.getInstance().UserName;
            String password = GlobalData.getInstance().Password;

            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();
            string tranName = GlobalData.getInstance().SaveSequenceName;
            bool useHttps = GlobalData.getInstance().UseHttps;
            string pollInterval = GlobalData.getInstance().PollInterval.ToString();
            string protocolType = (useHttps == true) ? "https://" : "http://";
            HttpWebResponse response = null;

            try
            {
                String urlString = protocolType + hostname + ":" + port + "/createurlsequence.do?actionmethod=createUrlSeq";

                if (!CheckForWebSiteConnectivity(protocolType + hostname + ":" + port))
                {
                    Logger.Log("SaveToAPMServer : returing empty hashtable because of proxy/connectivity problems : ");
                    returnHashTable.Add("Status", "Failed");
                    returnHashTable.Add("Desc", TranslationManager.GetString("apm.PreviewSave.saveSettings.saveError.Text"));
                    return returnHashTable;
                }

                System.Diagnostics.Debug.WriteLine("URL : " + urlString);

                string generatedXML = getInstance().GenerateAPMSaveXML();

                // Same encoding rules as UpdateSequence; only the action in the URL and the name
                // field differ.
                string postData = "version=6.0.3&username=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password) + "&transactionname=" + HttpUtility.UrlEncode(tranName) + "&pollinterval=" + pollInterval + "&seqinfo=" + generatedXML;

                if (useHttps)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                Logger.Log("SaveToAPMServer : Successfully wrote PostData ");

                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
					
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GeneralUtils.SaveToAPMServer :: Http Response Status Code " + response.StatusCode);
                    SendErrorXML();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            res = respReader.ReadToEnd();
                            Logger.Log("GeneralUtils.SaveToAPMServer Response Received : " + res);

                            // A status that did not throw but is not 200, such as 201, is reported
                            // as Failed.
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                Logger.Log("GeneralUtils.SaveToAPMServer : Saved successfully ");
                                returnHashTable.Add("Status", "Success");
                                returnHashTable.Add("Desc", TranslationManager.GetString("apm.PreviewSave.saveSettings.savedSuccessfully.Text"));
                                
                            }
                            else
                            {
                                Logger.Log("GeneralUtils.SaveToAPMServer : Error Message " + response.StatusDescription);
                                returnHashTable.Add("Status", "Failed");
                                returnHashTable.Add("Desc", string.Format("{0} : {1} ", TranslationManager.GetString("apm.PreviewSave.saveSettings.saveError.Text"), response.StatusDescription));
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine("GeneralUtils.SaveToAPMServer :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.Log("GeneralUtils.SaveToAPMServer :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("GeneralUtils.SaveToAPMServer :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                returnHashTable.Add("Status", "Exception");
                returnHashTable.Add("Desc", string.Format("{0} : {1} ", TranslationManager.GetString("apm.PreviewSave.saveSettings.saveError.Text"), e.Message));
                returnHashTable.Add("StackTrace", e.StackTrace);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return returnHashTable;
        }

        //Get URLs to Save from Server
        public Hashtable LoadUrlsForTransaction(string resourceID)
        {
            // Fetches the saved URL list for the transaction with the given resourceID, sending
            // the credentials as userName and password. On success the table has Status, Desc and
            // urlList, an ArrayList of strings. An unreachable server gives an empty table, a
            // non-200 reply gives Failed, and an exception gives Exception with StackTrace.
            Logger.Log("LoadUrlsForTransaction : method called ");
            bool useHttps = GlobalData.getInstance().UseHttps;
            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();
            String userName = GlobalData.getInstance().UserName;
            String password = GlobalData.getInstance().Password;
            string res = null;

            Hashtable returnHashTable = new Hashtable();

            string protocolType = (useHttps == true) ? "https://" : "http://";
            Stream dataStream = null;
            HttpWebResponse response = null;
            try
            {
                String urlString = protocolType + hostname + ":" + port + "/createurlsequence.do?actionmethod=getTransactionDetails";

                if (!CheckForWebSiteConnectivity(protocolType + hostname + ":" + port))
                {
                    Logger.Log("LoadUrlsForTransaction :: returned empty hashtable because of proxy problems ");
                    return returnHashTable;
                }
                System.Diagnostics.Debug.WriteLine("URL : " + urlString);
                // resourceID is encoded here, so callers pass it raw.
                string postData = "userName=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password) + "&resourceID=" + HttpUtility.UrlEncode(resourceID);


                if (useHttps)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                Byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (dataStream = httpRequest.GetRequestStream())
                {
                    dataStream.Write(data, 0, data.Length);
                }
                Logger.Log("LoadUrlsForTransaction :: Successfully wrote post Data ");

                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GeneralUtils.LoadURLsForTransaction :: HttpResponse Status Code  " + response.StatusCode);
                    SendErrorXML();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        Logger.Log("LoadUrlsForTransaction Http Status Code : " + response.StatusCode);

                        // Returning early from inside the using blocks still runs the finally
                        // block below, which closes the response.
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Log("LoadUrlsForTransaction failed : " + response.StatusDescription);
                            returnHashTable.Add("Status", "Failed");
                            returnHashTable.Add("Desc", string.Format("{0} : {1}", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadurlsequence.failed.Text"), response.StatusDescription));
                            return returnHashTable;

                        }
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            res = respReader.ReadToEnd();

                            //SavedUrls parsing 
                            System.Diagnostics.Debug.WriteLine("GeneralUtils.LoadURLsForTransaction Response Received : " + res);
                            // The reply is plain text, not XML: URLs joined by :-:, the format
                            // createErrorXML produces. RemoveEmptyEntries drops the empty piece
                            // before a leading :-: and any piece between doubled separators, so
                            // :-:a:-::-:b gives a and b. A URL that itself contains :-: comes back
                            // as two entries.
                            String[] urlList = res.Split(new String[] { ":-:" }, StringSplitOptions.RemoveEmptyEntries);
                            ArrayList returnList = new ArrayList();

                            for (int c = 0, elemLen = urlList.Length; c < elemLen; c++)
                            {

                                returnList.Add(urlList[c]);
                            }

                            returnHashTable.Add("Status", "Success");
                            returnHashTable.Add("Desc", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadurlsequence.success.Text"));
                            returnHashTable.Add("urlList", returnList);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine("GeneralUtils.LoadURLsForTransaction :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.Log("GeneralUtils.LoadURLsForTransaction :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("GeneralUtils.LoadURLsForTransaction :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                // The table is cleared first so the Adds below cannot collide with keys set before
                // the exception. Hashtable.Add throws on a duplicate key, and such a throw here
                // would escape the method.
                returnHashTable.Clear();
                returnHashTable.Add("Status", "Exception");
                returnHashTable.Add("Desc", string.Format("{0} : {1}", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadurlsequence.failed.Text"), e.Message));
                returnHashTable.Add("StackTrace", e.StackTrace);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                if (dataStream != null)
                {
                    try
                    {
                        dataStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return returnHashTable;
        }

        //Post Details of URLs to Server for Listing transaction Names
        public Hashtable LoadAPMSequenceNames()
        {
            // Lists transaction names for the UserName/Password account. The reply is
            // comma-separated and entries are not trimmed: A,B,,C gives A, B and C, while A, B
            // gives A and " B". An unreachable server produces Status Failed with a localized
            // proxy/network message. Other outcomes follow the Status/Desc/StackTrace shape, with
            // the names under sequenceList.
            Logger.Log("LoadAPMSequenceNames : Method called ");
            bool useHttps = GlobalData.getInstance().UseHttps;
            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();
            String userName = GlobalData.getInstance().UserName;
            String password = GlobalData.getInstance().Password;
            string res = null;

            Hashtable returnHashTable = new Hashtable();

            string protocolType = (useHttps == true) ? "https://" : "http://";
            Stream dataStream = null;
            HttpWebResponse response = null;
            try
            {
                String urlString = protocolType + hostname + ":" + port + "/createurlsequence.do?actionmethod=getAllTransactions";

                if (!CheckForWebSiteConnectivity(protocolType + hostname + ":" + port))
                {
                    Logger.Log("LoadAPMSequenceNames :: returned empty hashtable because of proxy problems / connectivity problems ");
                    returnHashTable.Add("Status", "Failed");
                    returnHashTable.Add("Desc", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadurlsequence.failed.proxynetworkproblem.Text")); 
                    return returnHashTable;
                }

                Logger.Log("LoadAPMSequenceNames :: URL : " + urlString);
                string postData = "userName=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password);


                if (useHttps)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                Byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (dataStream = httpRequest.GetRequestStream())
                {
                    dataStream.Write(data, 0, data.Length);
                }
                Logger.Log("LoadAPMSequenceNames :: Successfully wrote post data ");

                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
					
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GeneralUtils.LoadAPMSequenceNames :: Http Response Status Code " + response.StatusCode);
                    SendErrorXML();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        Logger.Log("GeneralUtils.LoadAPMSequenceNames Response Code : " + response.StatusCode);

                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Log("GeneralUtils.LoadAPMSequenceNames Code Description : " + response.StatusDescription);
                            returnHashTable.Add("Status", "Failed");
                            returnHashTable.Add("Desc", string.Format("{0} : {1} ", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadsequencenames.failed.Text"), response.StatusDescription));
                            return returnHashTable;
                        }
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            res = respReader.ReadToEnd();

                            //SavedUrls parsing 
                            System.Diagnostics.Debug.WriteLine("GeneralUtils.LoadAPMSequenceNames Response Received : " + res);
                            // A name that contains a comma comes back as two entries.
                            String[] urlList = res.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            ArrayList returnList = new ArrayList();
                            for (int c = 0, elemLen = urlList.Length; c < elemLen; c++)
                            {

                                returnList.Add(urlList[c]);
                            }

                            returnHashTable.Add("Status", "Success");
                            returnHashTable.Add("Desc", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadsequencenames.success.Text"));
                            returnHashTable.Add("sequenceList", returnList);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine("GeneralUtils.LoadAPMSequenceNames :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.Log("GeneralUtils.LoadAPMSequenceNames :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("GeneralUtils.LoadAPMSequenceNames :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                // Cleared for the same reason as in LoadUrlsForTransaction: a key added before the
                // exception would make the Adds below throw.
                returnHashTable.Clear();
                returnHashTable.Add("Status", "Exception");
                returnHashTable.Add("Desc", string.Format("{0} : {1} ", TranslationManager.GetString("apm.PreviewSave.updateTransaction.loadsequencenames.failed.Text"), e.Message));
                returnHashTable.Add("StackTrace", e.StackTrace);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                if (dataStream != null)
                {
                    try
                    {
                        dataStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return returnHashTable;
        }



        //Request to Validate the credentials if it is authenticated or not
        public bool isCredentialsValid(Hashtable ht)
        {
            // Tests a login built from the values in ht before anything is stored. The keys
            // userName, password, hostName, portNo and useHttps are read outside the try, so a
            // missing key throws NullReferenceException to the caller. useHttps must be a string
            // Convert.ToBoolean accepts, such as True. Connection settings reach GlobalData only
            // on the success path below. Every other outcome returns false and leaves them
            // unchanged, apart from StatusCode.
            string result = null;
            string userName = ht["userName"].ToString();
            string password = ht["password"].ToString();
            string hostname = ht["hostName"].ToString();
            string port = ht["portNo"].ToString();
            bool useHttps = Convert.ToBoolean(ht["useHttps"].ToString());
            string protocolType = (useHttps == true) ? "https://" : "http://";


            try
            {
                // No reachability check runs first; a connection failure throws into the catch
                // below and yields false.
                String urlString = protocolType + hostname + ":" + port + "/AppManager/json/Authenticator";
        
                System.Diagnostics.Debug.WriteLine("URL : " + urlString);

                // The same credentials are sent under two pairs of field names, userName/password
                // and j_username/j_password.
                string postData = "userName=" + HttpUtility.UrlEncode(userName) + "&password=" + HttpUtility.UrlEncode(password) + "&j_username=" + HttpUtility.UrlEncode(userName) + "&j_password=" + HttpUtility.UrlEncode(password);

                if (useHttps)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }


                byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                using (HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse())
                {
					
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GeneralUtils.isCredentialsValid :: Http Response Status Code  " + response.StatusCode);
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {

                            result = respReader.ReadToEnd();
                            System.Diagnostics.Debug.WriteLine("isValidCredentials Response Received : " + result);
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
								
                                // Only a 200 reply is parsed. A JSON object is expected to come
                                // back as a Hashtable, and arrays as ArrayLists, given the casts
                                // below.
                                object o = JSON_Parsing.JSON_Object_Parsing(result);
                                if (o != null)
                                {
                                    // The parameter ht is reused for the parsed object; the
                                    // original form values were already copied into locals.
                                    ht = o as Hashtable;
                                    if(ht==null)
                                    {
                                        return false;
                                    }
                                    if (!ht.ContainsKey("response-code"))
                                    {
                                        return false;
                                    }
                                    string response_code = ht["response-code"].ToString();
                                    // Contains after lowercasing, not equality, so any code string
                                    // holding those four digits, such as 14000, passes.
                                    if (response_code.ToLower().Contains("4000"))
                                    {
                                        Hashtable apiKeyHT = (Hashtable)ht["response"];
                                        if (apiKeyHT == null)
                                        {
                                            return false;
                                        }
                                        ArrayList results = (ArrayList)apiKeyHT["result"];
                                        if (results == null)
                                        {
                                            return false;
                                        }
                                        // results[0] on an empty list throws
                                        // ArgumentOutOfRangeException, and a missing APIKey throws
                                        // NullReferenceException. Both are caught below and become
                                        // false before GlobalData is touched.
                                        Hashtable firstResult = (Hashtable)results[0];
                                        string apiKey = firstResult["APIKey"].ToString();

                                        // Only this path copies host, port, user name, password,
                                        // HTTPS flag and API key into GlobalData, and the other
                                        // server calls read them from there.
                                        GlobalData.getInstance().HostName = hostname;
                                        GlobalData.getInstance().PortNo = Convert.ToInt32(port);
                                        GlobalData.getInstance().UserName = userName;
                                        GlobalData.getInstance().Password = password;
                                        GlobalData.getInstance().UseHttps = useHttps;
                                        GlobalData.getInstance().ApiKey = apiKey;
                                        return true;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException e)
            {
                // On .NET Framework a caught ThreadAbortException is raised again when this catch
                // block ends, so returning false does not stop the abort.
                System.Diagnostics.Debug.WriteLine("isCredentialsValid :: Thread Aborted Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                return false;
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine("isCredentialsValid :: Exception  " + e.Message + " StackTrace : " + e.StackTrace);
                return false;
            }


        }

        /// <summary>
        /// Probes a site with up to five GET requests in a row, with no pause between them, and
        /// returns true at the first 200. A 407 status that comes back as a response shows the
        /// modal proxy form and returns true without another probe. A thrown error whose message
        /// contains 407 shows the same form, and then the loop goes on to the next attempt. Five
        /// failures return false. While the form is open, the calling thread is blocked.
        /// </summary>
        public static bool CheckForWebSiteConnectivity(string website)
        {
            Logger.Log("CheckForWebSiteConnectivity : method called ");
            int maxAttempts = 5;
            // count advances at the top of each pass, before the request. Logs therefore number
            // the attempts 1 through 5, and a request that throws still uses up an attempt.
            int count = 1;

            while (count <= maxAttempts)
            {
                HttpWebResponse responseMessage = null;
                try
                {
                    Logger.Log(" CheckForWebSiteConnectivity : Attempting to connect for the " + count + " time to website " + website);
                    count++;

                    // Sets the process-wide protocol on every attempt, before the request is
                    // created.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create(website);
                    hwr.Method = "GET";

                    // Error statuses such as 404 or 500 make GetResponse throw a WebException and
                    // go to the catch block. A non-200 status that does not throw falls through to
                    // the next attempt.
                    responseMessage = (HttpWebResponse)hwr.GetResponse();

                    Logger.Log(" CheckForWebSiteConnectivity : Response Code : " + responseMessage.StatusCode);
                    GlobalData.getInstance().StatusCode = responseMessage.StatusCode;
                    if (responseMessage.StatusCode == HttpStatusCode.OK)
                        return true;
                    if (responseMessage.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        Logger.Log("Proxy Authentication Required  . . .  ");
                        frmAuthenticate frmAuth = new frmAuthenticate();
                        frmAuth.ShowDialog();
                        return true;
                    }

                }
                catch (Exception e)
                {
                    Logger.Log("e.Message : " + e.Message);
                    Logger.Log("e.StackTrace : " + e.StackTrace);
                    Logger.addErrorString(" Message " + e.Message + " StackTrace : " + e.StackTrace);
                    // The test is on message text, so any exception whose message contains those
                    // three digits opens the form.
                    if (e.Message.Contains("407"))
                    {
                        frmAuthenticate frmAuth = new frmAuthenticate();
                        frmAuth.ShowDialog();

                    }
                }
                finally
                {
                    // Each response is closed before the next attempt so its connection is
                    // released. The method is static and uses no instance state.
                    if (responseMessage != null)
                    {
                        responseMessage.Close();
                    }
                }

            }
            return false;
        }



        /// <summary>
        /// Signs in with an e-mail address and password against the configured host over HTTPS. On
        /// success it stores the e-mail, password and returned apikey in GlobalData and writes them
        /// to the settings file. Reachability is probed against a fixed service address rather than
        /// the configured host. WriteServerDetailsToDisk's result is not checked, so true is
        /// returned even when the file could not be written.
        /// </summary>
        public bool GetAndStoreAPIKey(string emailID, string password)
        {
            Logger.Log(" GetAndStoreAPIKey : Email ID " + emailID);
            string result = null;
            string hostname = GlobalData.getInstance().HostName;
            string port = GlobalData.getInstance().PortNo.ToString();
            Stream dataStream = null;
            HttpWebResponse response = null;
            try
            {

                if (!CheckForWebSiteConnectivity("https://www.monitoring-service.example"))
                {
                    // false here means only that the probe failed; GlobalData.ApiKey has not been
                    // touched yet.
                    return false;
                }
                String urlString = "https://" + hostname + ":" + port + "/androidModule.do";

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                String postData = "execute=userAuthentication&username=" + HttpUtility.UrlEncode(emailID) + "&password=" + HttpUtility.UrlEncode(password);
                Logger.Log("GetAndStoreAPIKey URL :: " + urlString + " EmailID : " + emailID);

                Byte[] data = UTF8Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                // The same url-encoded form string is sent both as the Authorization header and as
                // the body.
                httpRequest.Headers.Add("Authorization", postData);
                using (dataStream = httpRequest.GetRequestStream())
                {
                    dataStream.Write(data, 0, data.Length);
                }

                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
					
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    Logger.Log("GetAndStoreAPIKey :  Response Code " + response.StatusCode);
                    SendErrorXML();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader respReader = new StreamReader(responseStream))
                        {
                            result = respReader.ReadToEnd();
                            // The key is cleared as soon as a reply body exists, so every failure
                            // from here on leaves ApiKey empty rather than holding an earlier key.
                            GlobalData.getInstance().ApiKey = "";
                            System.Diagnostics.Debug.WriteLine("Response Received : " + result);

                            Logger.Log("GetAndStoreAPIKey : Response received : " + result);

                            if (string.IsNullOrEmpty(result))
                            {
								
                                Logger.Log("GetAndStoreAPIKey :: Returning false since response is null ");
                                return false;
                            }
                            // Substring test on the raw reply before any JSON parsing, so a body
                            // containing failure anywhere, even inside a value, returns false.
                            if (result.Contains("failure"))
                            {
								
                                Logger.Log("GetAndStoreAPIKey :: Returning false since response contains failure");
                                return false;
                            }
                            object o = JSON_Parsing.JSON_Object_Parsing(result);
                            if (o != null)
                            {
                                Hashtable ht = o as Hashtable;
                                if (ht == null)
                                {
									
                                    return false;
                                }
                                if (!ht.ContainsKey("status"))
                                {
									
                                    Logger.Log("GetAndStoreAPIKey :: Returning false since response does not contains status ");
                                    return false;
                                }
                                string status = ht["status"].ToString();
                                Logger.Log("GetAndStoreAPIKey :: status " + status);
                                // The status test is case-insensitive Contains, so both success
                                // and Success pass. The reply must then carry an apikey key;
                                // otherwise ToString on null throws, and the catch returns false
                                // with ApiKey left empty.
                                if (status.ToLower().Contains("success"))
                                {
                                    string apiKey = ht["apikey"].ToString();

                                    GlobalData.getInstance().EmailID = emailID;
                                    GlobalData.getInstance().Password = password;
                                    GlobalData.getInstance().ApiKey = apiKey;
                                    //Store credentials the settings file
                                    WriteServerDetailsToDisk();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
				
                Logger.Log("GetAndStoreAPIKey :: Exception : " + e.Message + " StackTrace " + e.StackTrace);
                Logger.addErrorString("GetAndStoreAPIKey :: Exception : " + e.Message + " StackTrace " + e.StackTrace);
                return false;
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                if (dataStream != null)
                {
                    try
                    {
                        dataStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            // Reached when the parser returns null or the status is not a success; ApiKey stays
            // empty in those cases.
            return false;
        }





        /// <summary>
        /// Posts FilteredURLs as an update to the transaction whose ID is
        /// GlobalData.UpdateSequenceID, over HTTPS with the EmailID/Password pair. The version is
        /// fixed at 1.0.0 and the poll interval at 10, both in the XML call and in the form.
        /// Success needs a 200 and a body that equals created successfully after trimming and
        /// lowercasing. Anything else that does not throw gives Failed with the body as Desc. An
        /// unreachable server and any exception both give an empty table with no Status key.
        /// </summary>
        public Hashtable UpdateToServer()
        {
            Logger.Log("UpdateToServer method is called ");
            Hashtable returnHashTable = new Hashtable();
            WebResponse response = null;
            Stream dataStream = null;
            HttpWebResponse httpResponse = null;
            Stream responseStream = null;
            try
            {

                string transactionName = GlobalData.getInstance().UpdateSequenceName;
                string username = GlobalData.getInstance().EmailID;
                string password = GlobalData.getInstance().Password;
                string HostName = GlobalData.getInstance().HostName;
                String PortNo = GlobalData.getInstance().PortNo.ToString();

                if (!CheckForWebSiteConnectivity("https://" + HostName + ":" + PortNo))
                {
                    Logger.Log("UpdateToServer : returning empty hashtable because of proxy problem  ");
                    return returnHashTable;
                }

                string generatedXML = GenerateSite24SaveXML(transactionName, "10");
				// The monitor ID is encoded here and the transaction name in the form string
				// below; the XML is appended unencoded, as in the other save calls.
				String monitorID= HttpUtility.UrlEncode(GlobalData.getInstance().UpdateSequenceID);
				
                string paramstring = "version=1.0.0&username=" + HttpUtility.UrlEncode(username) + "&password=" + HttpUtility.UrlEncode(password) + "&transactionname=" + HttpUtility.UrlEncode(transactionName) + "&transactionid="+monitorID+"&pollinterval=10&seqinfo=" + generatedXML;

                string urlString = "https://" + HostName + ":" + PortNo + "/createurlsequence.do?actionmethod=updateUrlSeq&type=newtool";

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                
                // Redirects are followed automatically, so the status and body read below belong
                // to the final response.
                httpRequest.AllowAutoRedirect = true;
                httpRequest.Method = "POST";

                Byte[] data = UTF8Encoding.UTF8.GetBytes(paramstring);

                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                dataStream = httpRequest.GetRequestStream();

                using (dataStream = httpRequest.GetRequestStream())
                {
                    dataStream.Write(data, 0, data.Length);
                }

                Logger.Log("UpdateToServer : Successfully wrote post data ");

                using (response = httpRequest.GetResponse())
                {
                    if (response == null)
                    {
                        GlobalData.getInstance().StatusCode = (HttpStatusCode)0;
                        Logger.Log("Assigning Http Status Code as 0 since response is null ");
                        returnHashTable.Add("Status", "Failed");
                        returnHashTable.Add("Desc", "Response is returned as null ");
                        return returnHashTable;
                    }

                    httpResponse = (HttpWebResponse)response;
                    using (responseStream = response.GetResponseStream())
                    {
                        GlobalData.getInstance().StatusCode = httpResponse.StatusCode;
                        Logger.Log("UpdateToServer : Status Code : " + httpResponse.StatusCode);
                        SendErrorXML();
                        using (StreamReader responseReader = new StreamReader(responseStream))
                        {
                            string readStr = responseReader.ReadToEnd();
                            Logger.Log("UpdateToServer : Content from Server : " + readStr);
                            if (httpResponse.StatusCode != HttpStatusCode.OK)
                            {
                                returnHashTable.Add("Status", "Failed");
                                returnHashTable.Add("Desc", readStr);
                            }
                            else
                            {
                                // Exact text after Trim and ToLower. Example: " Created
                                // Successfully\n" passes, but any extra word makes the result
                                // Failed.
                                if (readStr.Trim().ToLower().Equals("created successfully"))
                                {
                                    returnHashTable.Add("Status", "Success");
                                    returnHashTable.Add("Desc", readStr);
                                }
                                else
                                {
                                    returnHashTable.Add("Status", "Failed");
                                    returnHashTable.Add("Desc", readStr);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // No Status entry is added here, so to the caller an exception looks the same as
                // an unreachable server; details go to the error log.
                Logger.Log("Exception : " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("Exception : " + e.Message + " StackTrace : " + e.StackTrace);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                if (dataStream != null)
                {
                    try
                    {
                        dataStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return returnHashTable;
        }


        /// <summary>
        /// Creates a new transaction from FilteredURLs and reports through events instead of
        /// returning a value. processSaveResult receives null when the server is unreachable, or
        /// the raw body for a reply that did not throw; 4xx and 5xx replies arrive as a
        /// WebException through processSaveException. The argument must be a Hashtable holding
        /// applicationName and pollInterval. The cast and lookups run before the try, so a wrong
        /// type or missing key throws to the caller without raising any event.
        /// </summary>
        public void SaveToServer(object o)
        {
            Logger.Log("SaveToServer  :  method called ");
            Hashtable ht = (Hashtable)o;
            string applicationName = ht["applicationName"].ToString();
            string pollInterval = ht["pollInterval"].ToString();
            Stream dataStream = null;
            WebResponse response = null;
            HttpWebResponse httpResponse = null;
            try
            {
                string paramstring = "version=1.0.0";
                // The XML is generated before the reachability check. Its location attributes come
                // from GlobalData, not from the hashtable.
                string generatedXML = GenerateSite24SaveXML(applicationName, pollInterval);
                string username = GlobalData.getInstance().EmailID;
                string password = GlobalData.getInstance().Password;
                string HostName = GlobalData.getInstance().HostName;
                string PortNo = GlobalData.getInstance().PortNo.ToString();

                if (!CheckForWebSiteConnectivity("https://" + HostName + ":" + PortNo))
                {
                    Logger.Log("SaveToServer : returning because of proxy problem  ");
                    processSaveResultHandler(null);
                    return;
                }

                // pollInterval is appended unencoded from the hashtable, so it must already be
                // form-safe text such as plain digits.
                paramstring += "&username=" + HttpUtility.UrlEncode(username) +
                               "&password=" + HttpUtility.UrlEncode(password) +
                               "&transactionname=" + HttpUtility.UrlEncode(applicationName) +
                               "&pollinterval=" + pollInterval +
                               "&seqinfo=" + generatedXML;
                string urlString = "https://" + HostName + ":" + PortNo + "/createurlsequence.do?actionmethod=createUrlSeq&type=newtool";
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.AllowAutoRedirect = true;
                httpRequest.Method = "POST";

                Byte[] data = UTF8Encoding.UTF8.GetBytes(paramstring);

                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;
                using (dataStream = httpRequest.GetRequestStream())
                {
                    dataStream.Write(data, 0, data.Length);
                }
                if (dataStream != null)
                    dataStream.Close();
                // The response is assigned outside a using, so on the exception path the finally
                // block is what closes it.
                response = httpRequest.GetResponse();

                if (response == null)
                {
                    processSaveResultHandler(null);
                    return;
                }

                using (httpResponse = (HttpWebResponse)response)
                {
                    GlobalData.getInstance().StatusCode = httpResponse.StatusCode;
                    Logger.Log("SaveToServer : The HttpStatusCode is : " + httpResponse.StatusCode);
                    SendErrorXML();

                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader responseReader = new StreamReader(responseStream))
                        {
                            string readstr = responseReader.ReadToEnd();
                            // The body is handed over unparsed; the subscriber decides from it
                            // whether the save succeeded.
                            processSaveResultHandler(readstr);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.Log("Exception " + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("Exception " + e.Message + " StackTrace : " + e.StackTrace);
                processSaveExceptionHandler(e);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                if (dataStream != null)
                {
                    try
                    {
                        dataStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Serializes GlobalData.FilteredURLs into a UrlSequence document with one Url element per
        /// entry, for UpdateSequence and SaveToAPMServer. Addresses and post bodies are URL-decoded
        /// and then passed through replaceSpecialCharacters. An exception inside one entry is
        /// written to debug output, and the loop moves on. An exception outside the loop is logged,
        /// and the bytes written so far are still returned.
        /// </summary>
        public string GenerateAPMSaveXML()
        {
            MemoryStream stringStream = new MemoryStream();
            // UTF8Encoding(false) writes no byte-order mark, so the returned string does not start
            // with an invisible U+FEFF before <?xml in the form body.
            XmlTextWriter writer = new XmlTextWriter(stringStream, new UTF8Encoding(false));
            writer.Namespaces = false;
            try
            {
                // Passing true writes standalone="yes" into the XML declaration.
                writer.WriteStartDocument(true);
                writer.WriteStartElement("UrlSequence");

                // Count is read once, so FilteredURLs should keep its size while the document is
                // being built.
                for (int c = 0, i = GlobalData.getInstance().FilteredURLs.Count; c < i; c++)
                {
                    try
                    {
                        URLData ud = (URLData)GlobalData.getInstance().FilteredURLs[c];
                        writer.WriteStartElement("Url");



                        // Replace special characters in path
                        String urlString = ud.URL;
                        // Decoding first turns %-escapes into characters so
                        // replaceSpecialCharacters can see them: a%26b becomes a&b and then
                        // a%26amp;b. UrlDecode also turns + into a space, so a query value a+b is
                        // sent as "a b".
                        urlString = HttpUtility.UrlDecode(urlString);

                        String newUrlString = replaceSpecialCharacters(urlString);

                        writer.WriteAttributeString("address", newUrlString);
                        // G or P is chosen only by whether a post body was captured; an empty post
                        // body counts as GET.
                        if (String.IsNullOrEmpty(ud.PostString))
                        {
                            writer.WriteAttributeString("method", "G");
                        }
                        else
                        {
                            writer.WriteAttributeString("method", "P");
                        }
                        if (String.IsNullOrEmpty(ud.DisplayName))
                        {
                            // displayname is always present and empty when unset, whereas stepName
                            // appears only when it has a value.
                            writer.WriteAttributeString("displayname", "");
                        }
                        else
                        {
                            writer.WriteAttributeString("displayname", ud.DisplayName);
                        }
                        if (!String.IsNullOrEmpty(ud.StepName))
                        {
                            writer.WriteAttributeString("stepName", replaceSpecialCharacters(ud.StepName));
                        }
                        if (!String.IsNullOrEmpty(ud.PostString))
                        {
                            String str = HttpUtility.UrlDecode(ud.PostString);
                            str = replaceSpecialCharacters(str);
                            // PostData goes through the same decode and rewrite as the address. A
                            // POST step always gets a form-urlencoded content-type Header, and a
                            // GET step gets an empty Header element.
                            writer.WriteElementString("PostData", str);
                            System.Diagnostics.Debug.WriteLine("Post String  ****************** = " + str);
                            writer.WriteElementString("Header", "content-type: application/x-www-form-urlencoded");
                        }
                        else
                        {
                            writer.WriteElementString("Header", "");
                        }
                        writer.WriteStartElement("AlertCondition");


                        //adding HttpResponseCode element

                        writer.WriteStartElement("HTTPResponseCode");
                        // A condition made only of whitespace counts as unset and gets the
                        // default, Greater than.
                        if ((ud.ResponseCodeCondition != null) && (ud.ResponseCodeCondition.Trim().Length > 0))
                        {

                            writer.WriteAttributeString("condition", ud.ResponseCodeCondition);

                        }
                        else
                        {
                            writer.WriteAttributeString("condition", "Greater than");
                        }
                        // -1 means no code was chosen, and it is sent as 200; any other value,
                        // including 0, is sent unchanged.
                        if (ud.ResponseCode != -1)
                        {
                            writer.WriteAttributeString("code", ud.ResponseCode.ToString());
                        }
                        else
                        {
                            writer.WriteAttributeString("code", "200");
                        }

                        writer.WriteEndElement();//End of Http response code
                        // KeywordsFoundList goes into UnavailabilityString and
                        // KeywordsNotFoundList into MatchContent. Each element is written only
                        // when its list is non-empty.
                        if (!String.IsNullOrEmpty(ud.KeywordsFoundList))
                        {
                            writer.WriteElementString("UnavailabilityString", ud.KeywordsFoundList);
                        }
                        if (!String.IsNullOrEmpty(ud.KeywordsNotFoundList))
                        {
                            writer.WriteElementString("MatchContent", ud.KeywordsNotFoundList);
                        }
                        writer.WriteEndElement();//End of AlertCondition
                        // AuthInfo is written only when a user name is set, and its password
                        // attribute is written as stored. The file copy below passes through
                        // maskPasswords.
                        if (!String.IsNullOrEmpty(ud.UserName))
                        {
                            writer.WriteStartElement("AuthInfo");
                            writer.WriteAttributeString("username", ud.UserName);
                            writer.WriteAttributeString("password", ud.Password);
                            writer.WriteEndElement();//AuthInfo
                        }
                        writer.WriteEndElement();//Url
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine("Error while processing URL" + e.Message);
                        System.Diagnostics.Debug.WriteLine(e.StackTrace);
                    }
                }
                // Closes UrlSequence. Close then also closes the MemoryStream, whose ToArray still
                // works after closing.
                writer.WriteEndElement();
                writer.Flush();
                writer.Close();
                System.Diagnostics.Debug.WriteLine("GenerateAPMSaveXML :: " + UTF8Encoding.UTF8.GetString(stringStream.ToArray()));
                string ExePath = System.Windows.Forms.Application.ExecutablePath;
                string LogDirPath = Path.GetDirectoryName(ExePath);
                string logfile = LogDirPath + "\\logxml.xml";
                // Only an existing file is rewritten, so creating an empty logxml.xml beside the
                // executable turns this copy on. StreamWriter overwrites the file each time, so it
                // always holds the last generated document.
                if (File.Exists(logfile))
                {
                    using (StreamWriter sw = new StreamWriter(logfile))
                    {
                        sw.WriteLine(maskPasswords(UTF8Encoding.UTF8.GetString(stringStream.ToArray())));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log("Error while writing XML" + e.Message);
                Logger.Log(e.StackTrace);
                Logger.addErrorString("Message : " + e.Message + " StackTrace : " + e.StackTrace);
            }
            return UTF8Encoding.UTF8.GetString(stringStream.ToArray());
        }

        //GenerateSite24SaveXML - resuing for update/save sequence
        public string GenerateSite24SaveXML(string applicationName, string pollInterval)
        {
            // Builds the UrlSequence document for UpdateToServer and SaveToServer. It differs from
            // GenerateAPMSaveXML in four ways. The root carries the primary location and, when any
            // exist, a comma-joined secondary list. Addresses are path-encoded instead of decoded.
            // Condition and code are written as stored, without defaults. The finished XML goes to
            // the Logger with passwords masked, instead of to a file.
            MemoryStream stringStream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stringStream, new UTF8Encoding(false));
            writer.Namespaces = false;
            try
            {
                writer.WriteStartDocument(true);
                writer.WriteStartElement("UrlSequence");
                // The primary attribute is always written, empty when no primary location is set.
                writer.WriteAttributeString("primary", GlobalData.getInstance().PrimaryLocation);
                if (GlobalData.getInstance().SecondaryLocations.Count > 0)
                {
                    StringBuilder locations = new StringBuilder();
                    // Commas go before every item except the first, so London and Tokyo give
                    // London,Tokyo with no trailing comma.
                    for (int c = 0, i = GlobalData.getInstance().SecondaryLocations.Count; c < i; c++)
                    {
                        if (c != 0)
                        {
                            locations.Append(",");
                        }
                        locations.Append(GlobalData.getInstance().SecondaryLocations[c].ToString());
                    }
                    writer.WriteAttributeString("secondary", locations.ToString());
                }
                for (int c = 0, i = GlobalData.getInstance().FilteredURLs.Count; c < i; c++)
                {
                    try
                    {
                        URLData ud = (URLData)GlobalData.getInstance().FilteredURLs[c];
                        writer.WriteStartElement("Url");

                        String url = ud.URL;
                        Logger.Log("Original URL : " + url);
                        url = HttpUtility.UrlPathEncode(url);
                        Logger.Log("Path Encoded URL : " + url);
                        String newUrlString = replaceSpecialCharacters(url);
                        Logger.Log("URL after special character encoding is done : " + newUrlString);
                        writer.WriteAttributeString("address", newUrlString);
                        if (String.IsNullOrEmpty(ud.PostString))
                        {
                            writer.WriteAttributeString("method", "G");
                        }
                        else
                        {
                            writer.WriteAttributeString("method", "P");
                        }
                        if (String.IsNullOrEmpty(ud.DisplayName))
                        {
                            writer.WriteAttributeString("displayname", "");
                        }
                        else
                        {
                            writer.WriteAttributeString("displayname", ud.DisplayName);
                        }
                        if (!String.IsNullOrEmpty(ud.StepName))
                        {
                            writer.WriteAttributeString("stepName", replaceSpecialCharacters(ud.StepName)); 
                        }
                        if (!String.IsNullOrEmpty(ud.PostString))
                        {
                            String newpostString = HttpUtility.UrlDecode(ud.PostString);
                            newpostString = replaceSpecialCharacters(newpostString);
                            writer.WriteElementString("PostData", newpostString);
                            System.Diagnostics.Debug.WriteLine("Post String  ****************** = " + newpostString);
                            writer.WriteElementString("Header", "content-type: application/x-www-form-urlencoded");
                        }
                        else
                        {
                            writer.WriteElementString("Header", "");
                        }
                        writer.WriteStartElement("AlertCondition");
                        writer.WriteStartElement("HTTPResponseCode");
                        // Written as stored: a null condition gives an empty attribute, and a code
                        // of -1 is sent as -1.
                        writer.WriteAttributeString("condition", ud.ResponseCodeCondition);
                        writer.WriteAttributeString("code", ud.ResponseCode.ToString());
                        writer.WriteEndElement();
                        if (!String.IsNullOrEmpty(ud.KeywordsFoundList))
                        {
                            writer.WriteElementString("UnavailabilityString", ud.KeywordsFoundList);
                        }
                        if (!String.IsNullOrEmpty(ud.KeywordsNotFoundList))
                        {
                            writer.WriteElementString("MatchContent", ud.KeywordsNotFoundList);
                        }
                        writer.WriteEndElement();//End of AlertCondition
                        if (!String.IsNullOrEmpty(ud.UserName))
                        {
                            writer.WriteStartElement("AuthInfo");
                            writer.WriteAttributeString("username", ud.UserName);
                            writer.WriteAttributeString("password", ud.Password);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();//Url
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine("Error while processing URL" + e.Message);
                        System.Diagnostics.Debug.WriteLine(e.StackTrace);
                    }
                }
                writer.WriteEndElement();
                writer.Flush();
                writer.Close();
                Logger.Log("GenerateSite24SaveXML :: " + maskPasswords(UTF8Encoding.UTF8.GetString(stringStream.ToArray())));
            }
            catch (Exception e)
            {
                Logger.Log("Error while writing XML" + e.Message + " StackTrace : " + e.StackTrace);
                Logger.addErrorString("Message : " + e.Message + " StackTrace : " + e.StackTrace);
            }
            return UTF8Encoding.UTF8.GetString(stringStream.ToArray());

        }

        // The steps' AuthInfo passwords stay out of what is logged.
        private static string maskPasswords(string xml)
        {
            // Example: password="s3cret" becomes password="*****". The pattern also catches any
            // attribute name ending in password. XmlTextWriter quotes attributes with double
            // quotes and writes a quote inside a value as &quot;, so [^"]* stops at the real
            // closing quote.
            return Regex.Replace(xml, "password=\"[^\"]*\"", "password=\"*****\"");
        }

        /// <summary>
        /// Turns characters that would break the XML or the form body into %26-prefixed text, which
        /// form decoding turns into XML entities. &amp; becomes %26amp; (decoded to &amp;amp;), "
        /// becomes %26quot;, &lt; becomes %26lt; and &gt; becomes %26gt;. A literal %26 already in
        /// the text is treated like &amp;. %26 must be replaced before &amp;; in the other order,
        /// the %26amp; produced from &amp; would become %26amp;amp;. Example: a&lt;b&amp;c becomes
        /// a%26lt;b%26amp;c.
        /// </summary>
        public string replaceSpecialCharacters(string postString)
        {
            Logger.Log("replaceSpecialCharacters is called ");

            postString = postString.Replace("%26", "%26amp;");
            postString = postString.Replace("&", "%26amp;");
            postString = postString.Replace("%22;", "%22;quot;");
            postString = postString.Replace("\"", "%26quot;");
            postString = postString.Replace("<", "%26lt;");
            postString = postString.Replace(">", "%26gt;");
            return postString;
        }

        //ENCRYPT AND DECRYPT PASSOWRD
        public string Encrypt(string originalString)
        {
            // DES-encrypts the string with cryptoKey as both key and IV and returns Base64. The
            // text is encoded as UTF-8 and padded to whole 8-byte blocks. Example: abc (3 bytes)
            // becomes 8 bytes and 12 Base64 characters, and an empty string still gives one 8-byte
            // block. Because the IV never changes, equal inputs give equal outputs.
            if (originalString == null)
            {
                throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(cryptoKey, cryptoKey), CryptoStreamMode.Write);
            StreamWriter writer = new StreamWriter(cryptoStream);
            writer.Write(originalString);
            writer.Flush();
            // The writer is flushed first so that all the text is in the crypto stream.
            // FlushFinalBlock then writes the padded last block; without it, that block never
            // reaches memoryStream and Decrypt fails.
            cryptoStream.FlushFinalBlock();
            writer.Flush();
            // GetBuffer returns the whole internal buffer, which can be longer than the data, so
            // only the first Length bytes are encoded.
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }

        public string Decrypt(string cryptedString)
        {
            if (cryptedString == null)
            {
                throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
            }
            // Reverses Encrypt with the same key and IV. Text that is not valid Base64 throws
            // FormatException, and data encrypted under another key normally fails the padding
            // check with CryptographicException. StreamReader reads back the UTF-8 text Encrypt
            // wrote.
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(cryptoKey, cryptoKey), CryptoStreamMode.Read);
            StreamReader reader = new StreamReader(cryptoStream);
            return reader.ReadToEnd();
        }


        /// <summary>
        /// Loads the e-mail and password saved by WriteServerDetailsToDisk. Only the first line is
        /// read, and it must split on :-: into exactly two parts, the e-mail and the encrypted
        /// password. One part, three parts, a missing or empty file, and a decrypt error all give
        /// false. EmailID is assigned before Decrypt runs, so a bad password field still leaves the
        /// new e-mail in GlobalData.
        /// </summary>
        public bool ReadServerDetailsFromDisk()
        {

            try
            {
                String fileName = getSettingsFile();

                if (File.Exists(fileName))
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        // ReadLine returns null for an empty file, and Regex.Split then throws;
                        // the catch below turns that into false.
                        String readString = reader.ReadLine();
                        String[] elements = Regex.Split(readString, ":-:");
                        if (elements.Length == 0)
                        {
                            
                            return false;
                        }
                        else
                        {
                            if (elements.Length == 2)
                            {
                                GlobalData.getInstance().EmailID = elements[0];
                                GlobalData.getInstance().Password = Decrypt(elements[1]);
                                
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log("Exception has occurred with Trace : " + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// prefs.txt sits in the executable's folder, and both disk methods read and write it in
        /// full.
        /// </summary>
        public string getSettingsFile()
        {
            string ExePath = System.Windows.Forms.Application.ExecutablePath;
            string LogDirPath = Path.GetDirectoryName(ExePath);
            return LogDirPath + "\\prefs.txt";
        }


        /// <summary>
        /// Overwrites the settings file with a single line: the e-mail, :-:, then the Base64
        /// ciphertext of the password. A null Password makes Encrypt throw, and so does a folder
        /// that cannot be written; both are caught and reported as false.
        /// </summary>
        public bool WriteServerDetailsToDisk()
        {
            bool isWriteSuccess = false;
            try
            {
                using (StreamWriter writer = new StreamWriter(getSettingsFile()))
                {
                    writer.WriteLine(GlobalData.getInstance().EmailID + ":-:" + Encrypt(GlobalData.getInstance().Password));
                }
                isWriteSuccess = true;
            }
            catch (Exception e)
            {
                Logger.Log("WriteServerDetailsToDisk : Exception " + e.Message + " StackTrace : " + e.StackTrace);
            }
            return isWriteSuccess;
        }

        /// <summary>
        /// Builds a TreeNode tree of monitoring locations under a root named Locations and hands it
        /// to populateLocations subscribers. The reply is split into groups on :-:, each group into
        /// a name and a list on :;:, and the list on commas. Example: Europe:;:London,Paris,:-:
        /// gives one Europe node with children London and Paris. A non-200 status that does not
        /// throw uses the built-in list below instead. An error status or other exception leaves
        /// the tree with whatever was added before it.
        /// </summary>
        public void getLocations()
        {
			Logger.Log("getLocations method called ");
            String res = "";
            TreeNode node = new TreeNode("Locations");
            Logger.Log("getLocations : Fetching Locations ");
            Stream responseStream = null;
            HttpWebResponse response = null;
            StreamReader sr = null;
            try
            {

                String urlString = "https://www.monitoring-service.example:443/createurlsequence.do?actionmethod=getWebAppLocations&type=newtool";

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlString);
                httpRequest.Method = "GET";
                using (response = (HttpWebResponse)httpRequest.GetResponse())
                {
                    Logger.Log("getLocations : Response Code " + response.StatusCode);
                    GlobalData.getInstance().StatusCode = response.StatusCode;
                    SendErrorXML();

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        // Same format as the server reply: each group name, then :;:, a
                        // comma-separated list ending with a comma, and :-: closing the group.
                        res = "North America:;:California,New Jersey,Texas,Dallas,Seattle,Chicago,Virginia,New York,Los Angeles,Denver,Kansas,Washington,Montreal,Phoenix,Atlanta,Toronto,:-:South America:;:Rio de Janeiro,Sao Paulo,:-:Europe:;:Netherlands,London,Cologne,Sweden,France,Ireland,Spain,Italy,Munich,Brussels,Copenhagen,:-:Asia:;:Singapore,Japan,China,Chennai,Hong Kong,Mumbai,Istanbul,Tel Aviv,Tokyo,:-:Others:;:South Africa,Melbourne,Sydney,Auckland,:-:";
                    }
                    else
                    {
                        using (responseStream = response.GetResponseStream())
                        {
                            using (sr = new StreamReader(responseStream))
                            {
                                res = sr.ReadToEnd();
                                Logger.Log("getLocations : Reponse from Server  : " + res);
                            }
                        }
                    }

                    String[] mainArray = Regex.Split(res, ":-:");
                    for (int c = 0; c < mainArray.Length; c++)
                    {
                        String[] subArray = Regex.Split(mainArray[c], ":;:");
                        if (subArray.Length == 0)
                        {
                            continue;
                        }
                        // The trailing :-: leaves an empty last piece, and a blank group name is
                        // skipped here.
                        if (subArray[0].Trim().Length == 0)
                        {
                            continue;
                        }
                        TreeNode groupNode = new TreeNode(subArray[0]);
                        node.Nodes.Add(groupNode);
                        // A group with no :;: part becomes a node with no children.
                        if (subArray.Length > 1)
                        {
                            String[] subSubArray = subArray[1].Split(new char[] { ',' });
                            for (int d = 0; d < subSubArray.Length; d++)
                            {
                                // Empty entries, such as the one after a list's trailing comma,
                                // add no node.
                                if (subSubArray[d].Trim().Length == 0)
                                {
                                    continue;
                                }
                                TreeNode locationNode = new TreeNode(subSubArray[d]);
                                groupNode.Nodes.Add(locationNode);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message + " StackTrace : " + e.StackTrace);
                Logger.Log("GeneralUtils::getLocations :: e.Message : " + e.Message + " e.StackTrace() : " + e.StackTrace);
                Logger.addErrorString("GeneralUtils::getLocations :: e.Message : " + e.Message + " e.StackTrace() : " + e.StackTrace);
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The handler runs after the finally block, outside any try, in every case. The tree
            // it gets may be empty, and an exception thrown by the handler, or a missing
            // subscriber, propagates to the caller.
            populateLocationsHandler(node);
        }



    }


}
