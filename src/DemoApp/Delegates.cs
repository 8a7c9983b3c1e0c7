using System;

namespace DemoApp
{
    /// <summary>
    /// Callback for a page search; sColor is the highlight colour for HighlightAll.
    /// </summary>
    public delegate void FindInPage(string FindPhrase, Boolean MatchWholeWord, Boolean MatchCase, Boolean Downward, Boolean HighlightAll, string sColor);
    /// <summary>
    /// Raised when a colour is picked in the colour chooser.
    /// </summary>
    public delegate void  HtmlColorSelectorEventHandler(object sender, HtmlColorSelectorEventArgs e);
    /// <summary>
    /// Raised by a wizard screen to turn one of the wizard's buttons, named Back, Next or Cancel,
    /// on or off.
    /// </summary>
    public delegate void EnableButtonEventHandler(string buttonName, bool enable);

    public class HtmlColorSelectorEventArgs : EventArgs
    {
    }
}
