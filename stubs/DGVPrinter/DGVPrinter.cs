// Stand-in for DGVPrinter, an outside DataGridView printing helper that no package registry serves.
// Written from its one caller (EasyDataGridView.Print), with only the members that caller uses: a
// PrintDocument whose pages draw the grid's column headers and rows, the columns scaled to the page
// width when proportional, and the page number in the header or the footer.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

public class DGVPrinter
{
    private PrintDocument printDocument = new PrintDocument();
    private DataGridView dataGridView;
    private int iRow;
    private int iPage;

    public DGVPrinter()
    {
        printDocument.BeginPrint += (sender, e) => { iRow = 0; iPage = 0; };
        printDocument.PrintPage += OnPrintPage;
    }

    public StringFormatFlags SubTitleFormatFlags { get; set; }
    public bool PageNumbers { get; set; }
    public bool PageNumberInHeader { get; set; }
    public bool PorportionalColumns { get; set; }
    public StringAlignment HeaderCellAlignment { get; set; }
    public float FooterSpacing { get; set; }

    public DialogResult DisplayPrintDialog()
    {
        using (PrintDialog dialog = new PrintDialog())
        {
            dialog.Document = printDocument;
            dialog.UseEXDialog = true;
            return dialog.ShowDialog();
        }
    }

    public void PrintNoDisplay(DataGridView dgv)
    {
        dataGridView = dgv;
        printDocument.Print();
    }

    private void OnPrintPage(object sender, PrintPageEventArgs e)
    {
        Graphics g = e.Graphics;
        Rectangle bounds = e.MarginBounds;
        Font font = dataGridView.Font;
        float fLineHeight = font.GetHeight(g) + 4;
        float fTop = bounds.Top;
        float fBottom = bounds.Bottom;
        iPage++;

        StringFormat pageNumberFormat = new StringFormat(SubTitleFormatFlags) { Alignment = StringAlignment.Far };
        if (PageNumbers)
        {
            DrawText(g, "Page " + iPage, font, bounds.Right, PageNumberInHeader ? fTop : bounds.Bottom - fLineHeight, pageNumberFormat);
            if (PageNumberInHeader)
                fTop += fLineHeight;
            else
                fBottom -= fLineHeight + FooterSpacing;
        }

        float[] afWidths = GetColumnWidths(bounds.Width);
        StringFormat headerFormat = new StringFormat(StringFormatFlags.NoWrap) { Alignment = HeaderCellAlignment };
        StringFormat cellFormat = new StringFormat(StringFormatFlags.NoWrap);

        DrawLine(g, font, bounds.Left, fTop, fLineHeight, afWidths, i => dataGridView.Columns[i].HeaderText, headerFormat, true);
        fTop += fLineHeight;

        while (iRow < dataGridView.Rows.Count && fTop + fLineHeight <= fBottom)
        {
            DataGridViewRow row = dataGridView.Rows[iRow];
            iRow++;
            if (row.IsNewRow)
                continue;
            DrawLine(g, font, bounds.Left, fTop, fLineHeight, afWidths, i => Convert.ToString(row.Cells[i].Value), cellFormat, false);
            fTop += fLineHeight;
        }
        e.HasMorePages = iRow < dataGridView.Rows.Count && !dataGridView.Rows[iRow].IsNewRow;
    }

    private float[] GetColumnWidths(float fPageWidth)
    {
        float[] afWidths = new float[dataGridView.Columns.Count];
        float fTotal = 0;
        for (int i = 0; i < afWidths.Length; i++)
        {
            afWidths[i] = dataGridView.Columns[i].Visible ? dataGridView.Columns[i].Width : 0;
            fTotal += afWidths[i];
        }
        if (PorportionalColumns && fTotal > 0)
        {
            for (int i = 0; i < afWidths.Length; i++)
                afWidths[i] = afWidths[i] * fPageWidth / fTotal;
        }
        return afWidths;
    }

    private void DrawLine(Graphics g, Font font, float fLeft, float fTop, float fHeight, float[] afWidths,
        Func<int, string> getText, StringFormat format, bool bHeader)
    {
        float fX = fLeft;
        foreach (DataGridViewColumn column in dataGridView.Columns)
        {
            int i = column.Index;
            if (afWidths[i] <= 0)
                continue;
            RectangleF cell = new RectangleF(fX, fTop, afWidths[i], fHeight);
            if (bHeader)
                g.FillRectangle(Brushes.LightGray, cell);
            g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
            float fTextX = format.Alignment == StringAlignment.Near ? cell.Left : format.Alignment == StringAlignment.Far ? cell.Right : cell.Left + cell.Width / 2;
            DrawText(g, getText(i), font, fTextX, cell.Top + 2, format);
            fX += afWidths[i];
        }
    }

    // On a printer page Mono's libgdiplus draws no text into a layout rectangle one line high, and
    // takes a point's coordinates in printer points whatever the page unit; the world transform it
    // applies. So the text is drawn at the origin, moved to its place.
    private static void DrawText(Graphics g, string sText, Font font, float fX, float fY, StringFormat format)
    {
        g.TranslateTransform(fX, fY);
        g.DrawString(sText, font, Brushes.Black, 0, 0, format);
        g.TranslateTransform(-fX, -fY);
    }
}
