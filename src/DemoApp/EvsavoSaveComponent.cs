/*
 * Reuses the save screen with a relabelled name field and a different save path. The result
 * arrives through the GeneralUtils processSaveResult and processSaveException events rather than a
 * return value. The constructor subscribes to them and Dispose unsubscribes, and both handlers
 * pass their outcome to showResult.
 */
using System;
using System.Collections;
using csExWB;

namespace DemoApp
{
    /// <summary>
    /// The wizard's save screen for Evsavo: as the Application Manager's, but Save sends the
    /// recorded steps with the chosen locations as a new monitored application.
    /// </summary>
    public class EvsavoSaveComponent : APM_SaveSettings
    {
        public EvsavoSaveComponent()
        {
            lbl_Name.Text = "Application name";
            GeneralUtils.getInstance().processSaveResult += onSaveResult;
            GeneralUtils.getInstance().processSaveException += onSaveException;
        }

        public override void initSaveOperation()
        {
            startLoading("Saving . . .");
            Hashtable ht = new Hashtable();
            ht["applicationName"] = GlobalData.getInstance().SaveSequenceName;
            ht["pollInterval"] = GlobalData.getInstance().PollInterval;
            // SaveToServer runs as a parameterized thread start and receives ht; its outcome comes
            // back only through the subscribed events.
            System.Threading.Thread thread = new System.Threading.Thread(GeneralUtils.getInstance().SaveToServer);
            thread.Start(ht);
        }

        private void onSaveResult(string res)
        {
            // The match is trimmed and case-insensitive, so " Created Successfully " counts as
            // success.
            bool success = res != null && res.Trim().ToLower().Equals("created successfully");
            // A null reply shows a fixed failure text instead of an empty status.
            showResult(res == null ? "Save Operation : Failed" : res, success);
        }

        private void onSaveException(Exception e)
        {
            showResult("Error occurred : " + e.Message, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The GeneralUtils instance keeps this control's handlers until they are removed,
                // so they are unsubscribed here.
                GeneralUtils.getInstance().processSaveResult -= onSaveResult;
                GeneralUtils.getInstance().processSaveException -= onSaveException;
            }
            base.Dispose(disposing);
        }
    }
}
