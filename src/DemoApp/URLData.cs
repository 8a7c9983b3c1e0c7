namespace DemoApp
{
    /// <summary>
    /// One recorded step: the address, what the browser saw of it, and the settings that are
    /// saved with it.
    /// </summary>
    public class URLData
    {
        private int responseCode = -1;

        public string URL { get; set; }

        public string ResponseHeaders { get; set; }

        public string PostString { get; set; }

        public string StepName { get; set; }

        public string DisplayName { get; set; }

        public string ResponseCodeCondition { get; set; }

        /// <summary>-1 means not set.</summary>
        public int ResponseCode
        {
            get { return responseCode; }
            set { responseCode = value; }
        }

        public string KeywordsFoundList { get; set; }

        public string KeywordsNotFoundList { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
