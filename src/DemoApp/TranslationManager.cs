using System.Resources;

namespace DemoApp
{
    /// <summary>
    /// Gives the text shown for a key, from the Strings resource in the user's language.
    /// </summary>
    public static class TranslationManager
    {
        private static readonly ResourceManager resources = new ResourceManager("DemoApp.Strings", typeof(TranslationManager).Assembly);

        public static string GetString(string key)
        {
            return resources.GetString(key);
        }
    }
}
