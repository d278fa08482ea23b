// Stand-in for Microsoft.Office.Interop.Word (Word can't be had on these machines).
// Only the members that ControlWord uses. It keeps what is set, and Application.Visible = true
// writes the active document's page setup, font and paragraph format to standard output.
using System;
using System.Globalization;

namespace Microsoft.Office.Interop.Word
{
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }

    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3, wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5 }

    public class PageSetup
    {
        public int MirrorMargins { get; set; }
        public float LeftMargin { get; set; }
        public float RightMargin { get; set; }
        public float TopMargin { get; set; }
        public float BottomMargin { get; set; }
        public float PageHeight { get; set; } = 792f;
        public float PageWidth { get; set; } = 612f;
    }

    public class Paragraphs
    {
        public WdParagraphAlignment Alignment { get; set; }
        public WdLineSpacing LineSpacingRule { get; set; }
        public float LineSpacing { get; set; } = 12f;
        public float SpaceAfter { get; set; }
        public float SpaceBefore { get; set; }
    }

    public class Font
    {
        public string Name { get; set; } = "Calibri";
        public float Size { get; set; } = 11f;
    }

    public class Selection
    {
        /// <summary>
        /// This stub keeps one font per Application, not tied to any document. In Word, Selection
        /// follows the current selection in the active window.
        /// </summary>
        public Font Font { get; } = new Font();
    }

    public class Document
    {
        internal Application Owner;
        public PageSetup PageSetup { get; } = new PageSetup();
        public Paragraphs Paragraphs { get; } = new Paragraphs();

        public void Activate()
        {
            Owner.ActiveDocument = this;
        }
    }

    public class Documents
    {
        private readonly Application owner;

        internal Documents(Application owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// All four arguments are ignored here. In Word, Template names the template for the new
        /// document, and Visible set to false opens it in a hidden window.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            Document documento = new Document { Owner = owner };
            owner.ActiveDocument = documento;
            return documento;
        }
    }

    public class Application
    {
        private bool visible;

        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; }
        public Document ActiveDocument { get; internal set; }
        public Selection Selection { get; } = new Selection();

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value && ActiveDocument != null) Console.Out.WriteLine(Describir());
            }
        }

        private string Describir()
        {
            PageSetup p = ActiveDocument.PageSetup;
            Paragraphs f = ActiveDocument.Paragraphs;
            return string.Format(CultureInfo.InvariantCulture,
                "Word: page {0:0.##}x{1:0.##} pt; margins left {2:0.##} right {3:0.##} top {4:0.##} bottom {5:0.##}; mirror margins {6}; " +
                "font {7} {8:0.##}; paragraphs {9}, {10} {11:0.##} pt, space before {12:0.##} after {13:0.##}",
                p.PageWidth, p.PageHeight, p.LeftMargin, p.RightMargin, p.TopMargin, p.BottomMargin, p.MirrorMargins,
                Selection.Font.Name, Selection.Font.Size, f.Alignment, f.LineSpacingRule, f.LineSpacing, f.SpaceBefore, f.SpaceAfter);
        }
    }
}
