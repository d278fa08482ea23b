/*
 * Opens Word for the user in one of two ways. WordProtocolo drives Word through COM interop to
 * create a new document with mirrored margins, a custom page size, Times New Roman 11 and
 * justified lines exactly 28 points apart, then shows it. WordNormal just launches winword.exe
 * with no document setup.
 */
using System.Diagnostics;
using System.Data.Odbc;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using PririLio;


namespace PririLio.Clases
{
    class ControlWord
    {
        public static void WordProtocolo()
        {
            Microsoft.Office.Interop.Word.Application appWord;
            appWord = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Document aDoc;
            object missing = System.Reflection.Missing.Value;
            // Missing.Value fills every optional argument, so Add creates a blank document from
            // the default template.
            aDoc = appWord.Documents.Add(ref missing, ref missing, ref missing, ref missing);

            // PageSetup measures in points, as do the page height and width set below.
            float vLMargin = (float)144.56693;
            float vRMargin = (float)51.02362;
            float vBMargin = (float)59.527557;
            float vTMargin = (float)104.88189;

            // -1 is Word's COM value for true; with mirrored margins, facing pages swap sides and
            // LeftMargin becomes the inside margin.
            appWord.ActiveDocument.PageSetup.MirrorMargins = -1;

            appWord.ActiveDocument.PageSetup.LeftMargin = vLMargin;
            appWord.ActiveDocument.PageSetup.RightMargin = vRMargin;
            appWord.ActiveDocument.PageSetup.BottomMargin = vBMargin;
            appWord.ActiveDocument.PageSetup.TopMargin = vTMargin;

            appWord.Selection.Font.Name = "Times New Roman";
            appWord.Selection.Font.Size = 11;


            float vHeight = (float)878.7402;
            float vWidth = (float)600.9449;

            appWord.ActiveDocument.PageSetup.PageHeight = vHeight;
            appWord.ActiveDocument.PageSetup.PageWidth = vWidth;

            appWord.ActiveDocument.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphJustify;

            appWord.ActiveDocument.Paragraphs.LineSpacingRule = Microsoft.Office.Interop.Word.WdLineSpacing.wdLineSpaceExactly;
            appWord.ActiveDocument.Paragraphs.LineSpacing = 28;
            appWord.ActiveDocument.Paragraphs.SpaceAfter = 0;
            appWord.ActiveDocument.Paragraphs.SpaceBefore = 0;

            aDoc.Activate();
            // Word becomes visible only after all formatting is applied, and it stays open for the
            // user to work in.
            appWord.Visible = true;
        }
        public static void WordNormal()
        {
            Process proceso;
            proceso = new Process();
            proceso.EnableRaisingEvents = false;
            // The bare file name is resolved by the system rather than by a path, and any failure
            // to start is thrown to the caller.
            proceso.StartInfo.FileName = "winword.exe";
            proceso.Start();
        }
    }
}
