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
}
