/*
 * Holds the display text and image index for one combo box entry. ToString returns the text, so
 * that text is what a ComboBox shows, and the New overloads reset or set the values on the
 * existing item.
 */
using System;

namespace DemoApp
{
    /// <summary>
    /// This class holds value (Text and ImageIndex) for adding items
    /// </summary>
   public class ComboBoxIconItem
   {
        private string m_text = string.Empty;
        /// <summary>
        /// Starts at -1 and stays there until the setter or New(text, imgindex) assigns another
        /// value.
        /// </summary>
        private int m_ImageIndex = -1;

       public string Text
       {
           get { return m_text; }
           set { m_text = value; }
       }

        public int ImageIndex
       {
           get { return m_ImageIndex; }
           set { m_ImageIndex = value; }
       }

        public override string ToString()
       {
           return m_text;
       }

        /// <summary>
        /// Clears only the text, so ImageIndex keeps whatever value it had.
        /// </summary>
        public void New()
       {
           m_text = String.Empty;
       }

        public void New(string text)
       {
           m_text = text;
       }

        public void New(string text, int imgindex)
       {
           m_text = text;
           m_ImageIndex = imgindex;
       }
   }
}
