/*
 * Turns a response string into an object through JSONAdapter.ToObject. A null input gives null,
 * and a parsing exception also gives null after its message is shown.
 */
using System;
using System.Windows.Forms;

namespace DemoApp
{
    public static class JSON_Parsing
    {

        public static object JSON_Object_Parsing(string response)
        {
            object responseObject = null;
            if (response == null) return null;
            
            try
            {
                JSONAdapter adapter = new JSONAdapter();
                responseObject = adapter.ToObject(response);
                if (responseObject == null) return null;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so callers only ever see a null result.
                MessageBox.Show(ex.Message, "Problem in Parsing the data returned from Evsavo");
            }
            return responseObject;
        }

    }
}
