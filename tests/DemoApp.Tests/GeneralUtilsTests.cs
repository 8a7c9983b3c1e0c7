using System;
using System.Collections;
using System.IO;
using System.Net;
using csExWB;
using Xunit;

namespace DemoApp.Tests
{
    public class GeneralUtilsTests
    {
        private readonly GeneralUtils utils = GeneralUtils.getInstance();
        private readonly GlobalData data = GlobalData.getInstance();

        [Fact]
        public void SignInAnswersParseToHashtablesAndArrayLists()
        {
            Hashtable evsavo = (Hashtable)JSON_Parsing.JSON_Object_Parsing("{\"status\":\"success\",\"apikey\":\"k1\"}");
            Assert.Equal("k1", evsavo["apikey"]);

            Hashtable apm = (Hashtable)JSON_Parsing.JSON_Object_Parsing("{\"response-code\":\"4000\",\"response\":{\"result\":[{\"APIKey\":\"k2\"}]}}");
            ArrayList result = (ArrayList)((Hashtable)apm["response"])["result"];
            Assert.Equal("k2", ((Hashtable)result[0])["APIKey"]);

            UI.AnswerMessageBox("OK");
            Assert.Null(JSON_Parsing.JSON_Object_Parsing("<html>not json</html>"));
        }

        [Fact]
        public void UrlFiltersRejectKnownAddressesExtensionsDomainsAndMimeTypes()
        {
            utils.populateDomainFilterList();
            utils.populateFileExtensions();
            utils.populateMimeExtensions();
            utils.populateFileMimeMap();

            Assert.False(utils.isUrlUseful(new URLData { URL = "https://:/" }));
            Assert.False(utils.isUrlUseful(new URLData { URL = "http://shop.example.com/site/main.css?v=2" }));
            Assert.False(utils.isUrlUseful(new URLData { URL = "http://ads.google.com/track" }));
            Assert.False(utils.isUrlUseful(new URLData { URL = "http://shop.example.com/logo", ResponseHeaders = "Content-Type: image/png" }));
            Assert.True(utils.isUrlUseful(new URLData { URL = "http://shop.example.com/cart?item=3", ResponseHeaders = "Content-Type: text/html" }));
        }

        [Fact]
        public void EvsavoSignInStoresTheKeyAndTheCredentialsWithThePasswordEncrypted()
        {
            File.Delete(utils.getSettingsFile());
            UI.SignInToEvsavo();
            Assert.False(string.IsNullOrEmpty(data.ApiKey));

            string line = File.ReadAllText(utils.getSettingsFile());
            Assert.StartsWith(UI.User + ":-:", line);
            Assert.DoesNotContain(UI.Password, line);

            data.EmailID = null;
            data.Password = null;
            Assert.True(utils.ReadServerDetailsFromDisk());
            Assert.Equal(UI.User, data.EmailID);
            Assert.Equal(UI.Password, data.Password);

            Assert.False(utils.GetAndStoreAPIKey(UI.User, "wrong"));
            Assert.Equal("", data.ApiKey);
        }

        [Fact]
        public void EvsavoSaveXmlKeepsThePostDataAcrossSavesAndLogsNoPassword()
        {
            string password = "site-" + Guid.NewGuid().ToString("N");
            data.FilteredURLs.Clear();
            data.FilteredURLs.Add(new URLData { URL = "http://shop.example.com/login", PostString = "user=a&next=cart", UserName = "site-user", Password = password });
            string saved = utils.GenerateSite24SaveXML("shop", "10");
            Assert.Contains(password, saved);
            Assert.Equal(saved, utils.GenerateSite24SaveXML("shop", "10"));

            string log = File.ReadAllText(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "DemoApp.log"));
            Assert.Contains("site-user", log);
            Assert.DoesNotContain(password, log);
        }

        [Fact]
        public void AppManagerSignInOverHttpsAndHttp()
        {
            Hashtable signIn = new Hashtable { { "userName", UI.User }, { "password", UI.Password }, { "hostName", "localhost" }, { "portNo", 443 }, { "useHttps", true } };
            Assert.True(utils.isCredentialsValid(signIn));
            Assert.True(data.UseHttps);
            Assert.Equal(SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
            Assert.Equal(443, data.PortNo);
            Assert.False(string.IsNullOrEmpty(data.ApiKey));

            UI.SignInToAppManager();
            Assert.False(data.UseHttps);
            Assert.Equal(UI.HttpPort, data.PortNo);
            Assert.Equal(UI.User, data.UserName);

            signIn["password"] = "wrong";
            Assert.False(utils.isCredentialsValid(signIn));
        }

        [Fact]
        public void ProxySignInOn407LetsTheNextAttemptPass()
        {
            IWebProxy original = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + UI.HttpPort);
            try
            {
                UI.OnDialog("frmAuthenticate", dialog =>
                {
                    UI.Find<System.Windows.Forms.TextBox>(dialog, "txt_UserName").Text = UI.User;
                    UI.Find<System.Windows.Forms.TextBox>(dialog, "txt_Password").Text = UI.Password;
                    UI.Click(dialog, "btn_OK");
                });
                Assert.True(GeneralUtils.CheckForWebSiteConnectivity("http://www.monitoring-service.example:" + UI.HttpPort));
                Assert.Equal(UI.User, ((NetworkCredential)WebRequest.DefaultWebProxy.Credentials).UserName);
            }
            finally
            {
                WebRequest.DefaultWebProxy = original;
            }
        }
    }
}
