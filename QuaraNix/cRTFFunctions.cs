/*
 * Applies bold, italic, underline and a code font to text in a RichTextBox marked by [B], [I], [U]
 * and [CODE] tag pairs, then deletes those tags. It first scans the plain Text and sets fonts
 * through the selection, so every position refers to the text with the tags still present. The
 * tags are removed from the Rtf markup only after every span has been styled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuaraNix
{
    /// <summary>
    /// Applies [B], [I], [U] and [CODE] tags to the text of a Rich Text Box
    /// </summary>
    public static class cRTFFunctions
    {
        public static void ParseText(ref System.Windows.Forms.RichTextBox rtf)
        {
            int iEnd = 0;
            int iStart = 0;
            int tagEnd = 0;
            int closingTag = 0;

            while (true)
            {
                // Resuming one character past the previous "[" rather than after its closing tag
                // means nested tags inside a styled span are also found.
                iStart = rtf.Text.IndexOf("[", iEnd);
                if (iStart <= -1)
                {
                    break;

                }
                tagEnd = rtf.Text.IndexOf("]", iStart);
                if (tagEnd <= -1)
                {
                    break;
                }
                string code = rtf.Text.Substring(iStart + 1, tagEnd - iStart - 1);
                // Example: in "a [B]bc[/B]", iStart is 2, tagEnd is 4, code is "B" and closingTag
                // is 7, so the selection starts at 5 with length 2 and covers "bc".
                closingTag = rtf.Text.IndexOf("[/" + code + "]", tagEnd);
                if (tagEnd > -1 && iStart > -1 && closingTag > -1)
                {
                    switch (code)
                    {
                        case "B":
                            rtf.SelectionStart = tagEnd + 1;
                            rtf.SelectionLength = closingTag - tagEnd - 1;
                            // OR-ing with the current style keeps styles from earlier or outer
                            // tags, so an [I] span inside a [B] span ends up bold and italic.
                            rtf.SelectionFont = new Font(rtf.SelectionFont.Name, rtf.SelectionFont.Size, FontStyle.Bold | rtf.SelectionFont.Style);
                            break;
                        case "U":
                            rtf.SelectionStart = tagEnd + 1;
                            rtf.SelectionLength = closingTag - tagEnd - 1;
                            rtf.SelectionFont = new Font(rtf.SelectionFont.Name, rtf.SelectionFont.Size, FontStyle.Underline | rtf.SelectionFont.Style);
                            break;
                        case "I":
                            rtf.SelectionStart = tagEnd + 1;
                            rtf.SelectionLength = closingTag - tagEnd - 1;
                            rtf.SelectionFont = new Font(rtf.SelectionFont.Name, rtf.SelectionFont.Size, FontStyle.Italic | rtf.SelectionFont.Style);
                            break;
                        case "CODE":
                            rtf.SelectionStart = tagEnd + 1;
                            rtf.SelectionLength = closingTag - tagEnd - 1;
                            // CODE changes the typeface and adds italic but keeps the size.
                            rtf.SelectionFont = new Font("Century Gothic", rtf.SelectionFont.Size, FontStyle.Italic | rtf.SelectionFont.Style);
                            break;
                        // Unknown tags are left as they are, and the scan moves past them.
                        default:
                            break;

                    }

                }
                iEnd = iStart + 1;
            }
            // The selection is cleared before the Rtf is rewritten. The replacements act on the
            // markup and remove every occurrence of these tags, unmatched ones included.
            rtf.SelectionStart = 0;
            rtf.SelectionLength = 0;
            rtf.Rtf = rtf.Rtf.Replace("[B]", "");
            rtf.Rtf = rtf.Rtf.Replace("[/B]", "");
            rtf.Rtf = rtf.Rtf.Replace("[I]", "");
            rtf.Rtf = rtf.Rtf.Replace("[/I]", "");
            rtf.Rtf = rtf.Rtf.Replace("[U]", "");
            rtf.Rtf = rtf.Rtf.Replace("[/U]", "");
            rtf.Rtf = rtf.Rtf.Replace("[CODE]", "");
            rtf.Rtf = rtf.Rtf.Replace("[/CODE]", "");
        }
    }
}
