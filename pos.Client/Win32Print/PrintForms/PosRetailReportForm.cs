/*
 * Turns a sale's detail table, plus header and payment values set through properties, into a list
 * of receipt rows. Those rows are laid out both on a screen panel and on a narrow receipt printer.
 * Every setter calls ReceiptChanged, which re-measures and repaints the paper panel. Painting and
 * printing each rebuild the rows, measure their heights for the current drawing unit, then draw
 * them. Printing keeps the rows in _printRows and hands them page by page to doc_PrintPage, which
 * records where it stopped in _printRowIndex. The screen works in pixels and the printer in
 * points, with fonts scaled to match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;
using pos.ClientConfig;
using pos.Win32UICommon;

namespace pos.Win32Print.PrintForms
{
    /// <summary>
    /// 零售小票：显示一张已付款单据的小票（店名、单号、日期、明细、合计、付款、找零、小票备注），
    /// 并按窄纸（58-80毫米）直接打印到小票打印机
    /// </summary>
    public class PosRetailReportForm : Form
    {
        /// <summary>
        /// 小票纸宽（毫米），打印机本身的纸更窄时按打印机的纸
        /// </summary>
        private const float PaperWidthMm = 80f;
        /// <summary>
        /// 纸边空白（毫米）
        /// </summary>
        private const float PaperMarginMm = 4f;

        private Panel pnlBack;
        private ReceiptPanel pnlPaper;
        private Panel pnlButtons;
        private Button btnPrint;
        private Button btnClose;

        /// <summary>
        /// Only the first table is read, by BuildRows. A null set, or one with no tables, gives a
        /// receipt with headings but no item lines.
        /// </summary>
        private DataSet _retailData;
        /// <summary>
        /// Empty selects the system default printer. SetPrinterName trims the name before storing
        /// it.
        /// </summary>
        private string _printerName = string.Empty;

        /// <summary>
        /// 小票字体（字号见 TitleSize 等）
        /// </summary>
        private string _fontFamily;
        /// <summary>
        /// Sizes are in points. ReceiptFonts converts them to drawing units, so the same numbers
        /// serve both screen and printer.
        /// </summary>
        private const float TitleSize = 12f;
        private const float TextSize = 9f;
        private const float SmallSize = 8f;

        // 打印时的位置
        private List<ReceiptRow> _printRows;
        /// <summary>
        /// This is the next row to print, carried between PrintPage calls. _printRows is non-null
        /// only while myDirPrintBill is printing.
        /// </summary>
        private int _printRowIndex;

        private string _masterIdText = string.Empty;
        private string _billDateText = string.Empty;
        private string _noteText = string.Empty;
        private string _payWayText = string.Empty;
        private string _payWayText1 = string.Empty;
        private string _payWayAmount1 = string.Empty;
        private string _payWayAnotherAmount = string.Empty;
        private string _oprDate = string.Empty;
        private string _totalOldAmountText = string.Empty;
        private string _totalAmountText = string.Empty;
        private string _vipCardNo = string.Empty;
        private string _chuZhiKaHao = string.Empty;
        /// <summary>
        /// Both money values are printed in the current culture's currency format ("c"). The other
        /// amounts arrive as text and print exactly as given.
        /// </summary>
        private double _customerBack;
        private double _customerPay;
        private int _totalQty;

        /// <summary>
        /// receiptLines: 第一个表是小票明细（td_saled_dt 的列：sku, style, style_name, clr, size, qty, price,
        /// discount, fprice, amount ...）
        /// </summary>
        public PosRetailReportForm(DataSet receiptLines)
        {
            // The set is kept by reference and read again each time the rows are built, so later
            // changes to its rows show up on the next paint or print.
            _retailData = receiptLines;
            // The font family is chosen once here. Every font object created later uses this
            // family name.
            _fontFamily = ReceiptFontFamily();
            InitializeComponent();
        }

        #region 小票内容

        /// <summary>
        /// 单号
        /// </summary>
        public string MasterIdText
        {
            get { return _masterIdText; }
            // Each setter calls ReceiptChanged, so setting several properties in a row re-measures
            // and repaints once per setter after the window handle exists.
            set { _masterIdText = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 单据日期
        /// </summary>
        public string BillDateText
        {
            get { return _billDateText; }
            set { _billDateText = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string NoteText
        {
            get { return _noteText; }
            set { _noteText = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 其他付款方式（第一种以外，空格分隔）
        /// </summary>
        public string PayWayText
        {
            get { return _payWayText; }
            set { _payWayText = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 第一种付款方式
        /// </summary>
        public string PayWayText1
        {
            get { return _payWayText1; }
            set { _payWayText1 = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 第一种付款方式的金额
        /// </summary>
        public string PayWayAmount1
        {
            get { return _payWayAmount1; }
            set { _payWayAmount1 = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 其他付款方式合计
        /// </summary>
        public string PayWayAnotherAmount
        {
            get { return _payWayAnotherAmount; }
            set { _payWayAnotherAmount = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 录入时间
        /// </summary>
        public string OprDate
        {
            get { return _oprDate; }
            set { _oprDate = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 原价合计
        /// </summary>
        public string TotalOldAmountText
        {
            get { return _totalOldAmountText; }
            set { _totalOldAmountText = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 金额合计
        /// </summary>
        public string TotalAmountText
        {
            get { return _totalAmountText; }
            set { _totalAmountText = value; ReceiptChanged(); }
        }

        /// <summary>
        /// VIP卡号
        /// </summary>
        public string VipCardNo
        {
            get { return _vipCardNo; }
            set { _vipCardNo = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 储值卡号
        /// </summary>
        public string ChuZhiKaHao
        {
            get { return _chuZhiKaHao; }
            set { _chuZhiKaHao = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 找零
        /// </summary>
        public double CustomerBack
        {
            get { return _customerBack; }
            set { _customerBack = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 实收（各付款方式合计）
        /// </summary>
        public double CustomerPay
        {
            get { return _customerPay; }
            set { _customerPay = value; ReceiptChanged(); }
        }

        /// <summary>
        /// 总数量
        /// </summary>
        public int TotalQty
        {
            get { return _totalQty; }
            set { _totalQty = value; ReceiptChanged(); }
        }

        #endregion

        #region 打印

        /// <summary>
        /// 小票打印机名称；空则用系统默认打印机
        /// </summary>
        public void SetPrinterName(string printerName)
        {
            // Null becomes empty, which makes myDirPrintBill use the default printer.
            _printerName = printerName == null ? string.Empty : printerName.Trim();
        }

        /// <summary>
        /// 直接打印到小票打印机
        /// </summary>
        public void myDirPrintBill()
        {
            using (PrintDocument doc = new PrintDocument())
            {
                // StandardPrintController prints without the progress dialog that the default
                // print controller shows.
                doc.PrintController = new StandardPrintController();
                doc.DocumentName = "小票 " + _masterIdText;
                if (_printerName.Length > 0)
                {
                    // 先查本机打印机列表：没有的名字 Mono 在设 PrinterName 时就出错
                    if (!IsInstalledPrinter(_printerName))
                    {
                        MessageBox.Show("找不到小票打印机：" + _printerName, "提示");
                        return;
                    }
                    doc.PrinterSettings.PrinterName = _printerName;
                }
                // This check also covers the case where no name was given and the default printer
                // is unavailable.
                if (!doc.PrinterSettings.IsValid)
                {
                    MessageBox.Show("找不到小票打印机：" + doc.PrinterSettings.PrinterName, "提示");
                    return;
                }

                // 纸张尺寸和边距以百分之一英寸为单位
                int margin = MmToHundredths(PaperMarginMm);
                // With 4 mm margins, each side is 4 / 25.4 × 100 = 15.7, rounded to 16 hundredths.
                Margins margins = new Margins(margin, margin, margin, margin);
                doc.DefaultPageSettings.Margins = margins;
                PaperSize paper = doc.DefaultPageSettings.PaperSize;
                int paperWidth = MmToHundredths(PaperWidthMm);
                // 80 mm is 315 hundredths. A missing paper size, or one wider than 325, is treated
                // as ordinary paper and replaced. Roll paper of 80 mm or narrower is kept as the
                // printer reports it.
                if (paper == null || paper.Width > paperWidth + 10)
                {
                    // 普通纸张的打印机（A4等）：用80毫米宽、与小票一样长的纸
                    float width = (paperWidth - margins.Left - margins.Right) / 100f;
                    // The measured height in inches is converted to hundredths and enlarged by a
                    // factor of 1.03. The top and bottom margins are then added, so the custom
                    // page is as long as the receipt.
                    float height = MeasureInches(BuildRows(), width) * 100f * 1.03f;
                    doc.DefaultPageSettings.PaperSize = new PaperSize("Receipt", paperWidth,
                        (int)Math.Ceiling(height) + margins.Top + margins.Bottom);
                }

                // The rows and the index must be ready before Print starts raising PrintPage.
                // _printRows is cleared again once Print returns.
                _printRows = BuildRows();
                _printRowIndex = 0;
                doc.PrintPage += new PrintPageEventHandler(this.doc_PrintPage);
                doc.Print();
                _printRows = null;
            }
        }

        /// <summary>
        /// Runs once per page. It re-measures all rows with the printer's Graphics, draws as many
        /// as fit above the bottom margin, and sets HasMorePages while rows remain.
        /// </summary>
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // 打印机上以磅为单位排版（MarginBounds 是百分之一英寸）：Mono 的打印输出以磅为设备单位，
            // 文字不随 PageUnit 换算，用磅时文字和线条才对得上
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Point;
            Rectangle bounds = e.MarginBounds;
            // Margin bounds are in hundredths of an inch and a point is 1/72 inch, so each value
            // is multiplied by 0.72. For example, a 16-hundredth margin becomes 11.52 points.
            float left = bounds.Left * 0.72f;
            float top = bounds.Top * 0.72f;
            float bottom = bounds.Bottom * 0.72f;
            // The width is capped at the 72 mm printable width of the receipt: 72 / 25.4 × 72 ≈
            // 204 points. Wider paper still gets a receipt-width layout.
            float width = Math.Min(bounds.Width * 0.72f, MmToInches(PaperWidthMm - 2 * PaperMarginMm) * 72f);
            // At 72 units per inch one drawing unit is one point, so a 9-point font is created 9
            // units high.
            using (ReceiptFonts fonts = new ReceiptFonts(_fontFamily, 72f))
            {
                int first = _printRowIndex;
                // Heights are measured on each page with this Graphics, because DrawRows relies on
                // Row.Height being in this device's units.
                MeasureRows(g, fonts, _printRows, width);
                _printRowIndex = DrawRows(g, fonts, _printRows, _printRowIndex, left, top, width, bottom,
                    int.MaxValue);
                if (_printRowIndex == first && _printRowIndex < _printRows.Count)
                {
                    // 一行比整页还高：照样打出，免得不停地出空页
                    _printRowIndex = DrawRows(g, fonts, _printRows, _printRowIndex, left, top, width,
                        float.MaxValue, 1);
                }
            }
            e.HasMorePages = _printRowIndex < _printRows.Count;
        }

        private static bool IsInstalledPrinter(string printerName)
        {
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                // Names compare case-insensitively, so a configured name that differs only in case
                // is accepted.
                if (string.Compare(name, printerName, StringComparison.OrdinalIgnoreCase) == 0) return true;
            }
            return false;
        }

        private static int MmToHundredths(float mm)
        {
            // Example: 80 mm gives 80 / 25.4 × 100 = 314.96, rounded to 315.
            return (int)Math.Round(mm / 25.4f * 100f);
        }

        private static float MmToInches(float mm)
        {
            return mm / 25.4f;
        }

        /// <summary>
        /// 小票的高度（英寸），宽 width 英寸
        /// </summary>
        private float MeasureInches(List<ReceiptRow> rows, float width)
        {
            // A 1×1 bitmap supplies a Graphics for measuring text without a window or printer. The
            // width is converted to pixels at its DPI, and the total height is converted back to
            // inches. At 96 DPI, a 2.83-inch width is about 272 pixels.
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                float dpi = g.DpiX;
                using (ReceiptFonts fonts = new ReceiptFonts(_fontFamily, dpi))
                {
                    return MeasureRows(g, fonts, rows, width * dpi) / dpi;
                }
            }
        }

        #endregion

        #region 小票排版

        private enum CellAlign
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// 小票的一格：Left、Width 是占纸宽的比例
        /// </summary>
        private sealed class ReceiptCell
        {
            public string Text;
            public float Size;
            public bool Bold;
            /// <summary>
            /// Left and Width are fractions that DrawRows multiplies by the printable width. For
            /// example, 0.5 on a 204-point width is 102 points.
            /// </summary>
            public float Left;
            public float Width;
            public CellAlign Align;
            /// <summary>
            /// A NoWrap cell is measured as a single line and cut at its width instead of wrapping.
            /// </summary>
            public bool NoWrap;
        }

        /// <summary>
        /// 按绘图单位换算好的小票字体：字号以磅计，unitsPerInch 是每英寸多少绘图单位。
        /// 字体用 World 单位，字的大小直接是绘图单位，屏幕（像素）和打印机（磅）上都与线条对齐
        /// </summary>
        private sealed class ReceiptFonts : IDisposable
        {
            private readonly string _family;
            /// <summary>
            /// Fonts are cached by size and weight, for example "9R" or "12B". Each distinct style
            /// is created once per ReceiptFonts and disposed together with it.
            /// </summary>
            private readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
            public readonly float UnitsPerPoint;

            public ReceiptFonts(string family, float unitsPerInch)
            {
                _family = family;
                // Example: on a 96 DPI screen UnitsPerPoint is 96 / 72 ≈ 1.33, so a 9-point font
                // is made 12 world units high. On the printer, at 72 units per inch, it is exactly
                // 1.
                UnitsPerPoint = unitsPerInch / 72f;
            }

            public Font Get(float size, bool bold)
            {
                string key = size.ToString(CultureInfo.InvariantCulture) + (bold ? "B" : "R");
                Font font;
                if (!_fonts.TryGetValue(key, out font))
                {
                    font = new Font(_family, size * UnitsPerPoint, bold ? FontStyle.Bold : FontStyle.Regular,
                        GraphicsUnit.World);
                    _fonts.Add(key, font);
                }
                return font;
            }

            public void Dispose()
            {
                foreach (Font font in _fonts.Values) font.Dispose();
                _fonts.Clear();
            }
        }

        /// <summary>
        /// 小票的一行；Rule 为分隔线
        /// </summary>
        private sealed class ReceiptRow
        {
            public List<ReceiptCell> Cells = new List<ReceiptCell>();
            public bool Rule;
            /// <summary>
            /// Set by MeasureRows and read by DrawRows. It stays zero until the rows have been
            /// measured for the current Graphics.
            /// </summary>
            public float Height;
        }

        /// <summary>
        /// Builds the whole receipt from scratch on every call, reading the fields, the global
        /// store name and the configured print memo at that moment. Optional lines are added only
        /// when their text is non-blank: time, VIP card, payment lines, stored-value card, note and
        /// memo.
        /// </summary>
        private List<ReceiptRow> BuildRows()
        {
            List<ReceiptRow> rows = new List<ReceiptRow>();
            AddText(rows, GlobalVars.StoreName, TitleSize, true, CellAlign.Center);
            AddText(rows, "销售小票", TextSize, true, CellAlign.Center);
            AddText(rows, "单号：" + _masterIdText, TextSize, false, CellAlign.Left);
            AddText(rows, "日期：" + _billDateText, TextSize, false, CellAlign.Left);
            if (!IsBlank(_oprDate))
            {
                AddText(rows, "时间：" + _oprDate, TextSize, false, CellAlign.Left);
            }
            if (!IsBlank(_vipCardNo))
            {
                AddText(rows, "VIP卡号：" + _vipCardNo, TextSize, false, CellAlign.Left);
            }
            AddRule(rows);

            // 明细：第一行货号、品名，第二行颜色/尺码、数量、单价、折扣、金额
            AddText(rows, "货号  品名", SmallSize, false, CellAlign.Left);
            AddColumns(rows, SmallSize, false, "颜色/尺码", "数量", "单价", "折扣", "金额");
            AddRule(rows);
            if (_retailData != null && _retailData.Tables.Count > 0)
            {
                DataTable lines = _retailData.Tables[0];
                foreach (DataRow dr in lines.Rows)
                {
                    // Deleted rows are skipped, because reading their current values would throw.
                    if (dr.RowState == DataRowState.Deleted) continue;
                    string sku = Cell(dr, "sku");
                    string name = Cell(dr, "style_name");
                    // A blank style name falls back to the style code.
                    if (IsBlank(name)) name = Cell(dr, "style");
                    AddText(rows, (sku + "  " + name).Trim(), SmallSize, false, CellAlign.Left);
                    string clr = Cell(dr, "clr").Trim();
                    string size = Cell(dr, "size").Trim();
                    // Example: "Red" and "M" give "Red/M". If one is blank the other is shown
                    // alone, and if both are blank the cell is empty.
                    string clrSize = clr.Length > 0 && size.Length > 0 ? clr + "/" + size : clr + size;
                    // Numbers are reformatted. A price of "12.5" becomes "12.50", and a discount
                    // of 0.85 stays "0.85" while 1 becomes "1".
                    AddColumns(rows, SmallSize, false, clrSize,
                        Number(dr, "qty", "0"),
                        Number(dr, "price", "0.00"),
                        Number(dr, "discount", "0.##"),
                        Number(dr, "amount", "0.00"));
                }
            }
            AddRule(rows);

            // The quantity comes from the TotalQty property, not from summing the detail lines.
            AddPair(rows, "总数量：", _totalQty.ToString(), TextSize, false);
            AddPair(rows, "原价合计：", _totalOldAmountText, TextSize, false);
            AddPair(rows, "金额合计：", _totalAmountText, TextSize, true);
            if (!IsBlank(_payWayText1))
            {
                AddPair(rows, _payWayText1.Trim() + "：", _payWayAmount1, TextSize, false);
            }
            if (!IsBlank(_payWayText))
            {
                AddPair(rows, "其他付款：" + _payWayText.Trim(), _payWayAnotherAmount, TextSize, false);
            }
            if (!IsBlank(_chuZhiKaHao))
            {
                AddText(rows, "储值卡号：" + _chuZhiKaHao, TextSize, false, CellAlign.Left);
            }
            AddPair(rows, "实收：", _customerPay.ToString("c"), TextSize, false);
            AddPair(rows, "找零：", _customerBack.ToString("c"), TextSize, false);
            if (!IsBlank(_noteText))
            {
                AddText(rows, "备注：" + _noteText, TextSize, false, CellAlign.Left);
            }

            // The memo comes from the POS configuration and is separated from the totals by its
            // own rule line.
            string memo = XmlPosConfig.PrintMemo;
            if (!IsBlank(memo))
            {
                AddRule(rows);
                AddText(rows, memo.Trim(), TextSize, false, CellAlign.Left);
            }
            return rows;
        }

        private static void AddText(List<ReceiptRow> rows, string text, float size, bool bold, CellAlign align)
        {
            ReceiptRow row = new ReceiptRow();
            // A single cell spans the full width (left 0, width 1).
            row.Cells.Add(NewCell(text, size, bold, 0f, 1f, align, false));
            rows.Add(row);
        }

        private static void AddPair(List<ReceiptRow> rows, string label, string value, float size, bool bold)
        {
            ReceiptRow row = new ReceiptRow();
            // The label takes the left half and the value the right half, right-aligned, so values
            // line up at the paper edge.
            row.Cells.Add(NewCell(label, size, bold, 0f, 0.5f, CellAlign.Left, false));
            row.Cells.Add(NewCell(value, size, bold, 0.5f, 0.5f, CellAlign.Right, false));
            rows.Add(row);
        }

        private static void AddColumns(List<ReceiptRow> rows, float size, bool bold, string clrSize, string qty,
            string price, string discount, string amount)
        {
            ReceiptRow row = new ReceiptRow();
            // The widths 0.30, 0.12, 0.21, 0.15 and 0.22 add up to 1. Each Left is the sum of the
            // widths before it (0.30, 0.42, 0.63, 0.78), so the cells tile the full width.
            // Changing one width means moving every later Left as well.
            row.Cells.Add(NewCell(clrSize, size, bold, 0f, 0.30f, CellAlign.Left, true));
            row.Cells.Add(NewCell(qty, size, bold, 0.30f, 0.12f, CellAlign.Right, true));
            row.Cells.Add(NewCell(price, size, bold, 0.42f, 0.21f, CellAlign.Right, true));
            row.Cells.Add(NewCell(discount, size, bold, 0.63f, 0.15f, CellAlign.Right, true));
            row.Cells.Add(NewCell(amount, size, bold, 0.78f, 0.22f, CellAlign.Right, true));
            rows.Add(row);
        }

        private static void AddRule(List<ReceiptRow> rows)
        {
            ReceiptRow row = new ReceiptRow();
            // A rule row has no cells. MeasureRows gives it a height, and DrawRows draws a dashed
            // line through its middle.
            row.Rule = true;
            rows.Add(row);
        }

        private static ReceiptCell NewCell(string text, float size, bool bold, float left, float width,
            CellAlign align, bool noWrap)
        {
            ReceiptCell cell = new ReceiptCell();
            // Null text becomes empty, because MeasureRows and DrawRows read Text.Length without a
            // null check.
            cell.Text = text == null ? string.Empty : text;
            cell.Size = size;
            cell.Bold = bold;
            cell.Left = left;
            cell.Width = width;
            cell.Align = align;
            cell.NoWrap = noWrap;
            return cell;
        }

        private static StringFormat CellFormat(ReceiptCell cell)
        {
            StringFormat format = new StringFormat();
            format.Alignment = cell.Align == CellAlign.Left ? StringAlignment.Near
                : cell.Align == CellAlign.Center ? StringAlignment.Center : StringAlignment.Far;
            // Text too long for its cell is cut at a character boundary rather than at a word.
            format.Trimming = StringTrimming.Character;
            if (cell.NoWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }

        /// <summary>
        /// 一行字的高度
        /// </summary>
        private static float LineHeight(Graphics g, Font font)
        {
            // A sample mixing a CJK glyph with Latin letters gives the height of one line in the
            // current drawing unit.
            return g.MeasureString("国Ag", font).Height;
        }

        /// <summary>
        /// 按纸宽量出每行的高度，返回总高度（绘图单位）
        /// </summary>
        private static float MeasureRows(Graphics g, ReceiptFonts fonts, List<ReceiptRow> rows, float width)
        {
            float total = 0f;
            // A rule row is 0.6 of a regular 9-point line. For example, a line measuring 12 units
            // gives a rule 7.2 units high.
            float ruleHeight = LineHeight(g, fonts.Get(TextSize, false)) * 0.6f;
            foreach (ReceiptRow row in rows)
            {
                float height = 0f;
                if (row.Rule)
                {
                    height = ruleHeight;
                }
                foreach (ReceiptCell cell in row.Cells)
                {
                    Font font = fonts.Get(cell.Size, cell.Bold);
                    float lineHeight = LineHeight(g, font);
                    float cellHeight = lineHeight;
                    // Empty and NoWrap cells take exactly one line. Other cells are measured with
                    // wrapping at their own width (fraction × width) and an effectively unlimited
                    // height.
                    if (cell.Text.Length > 0 && !cell.NoWrap)
                    {
                        using (StringFormat format = CellFormat(cell))
                        {
                            SizeF size = g.MeasureString(cell.Text, font, new SizeF(cell.Width * width, 100000f),
                                format);
                            cellHeight = Math.Max(lineHeight, size.Height);
                        }
                    }
                    // The row is as tall as its tallest cell, so a wrapped name pushes the rows
                    // below it down.
                    height = Math.Max(height, cellHeight);
                }
                row.Height = height;
                total += height;
            }
            return total;
        }

        /// <summary>
        /// 从第 first 行画起，画到 bottom 为止，最多 maxRows 行；返回下一行的序号
        /// </summary>
        private static int DrawRows(Graphics g, ReceiptFonts fonts, List<ReceiptRow> rows, int first, float left,
            float top, float width, float bottom, int maxRows)
        {
            float y = top;
            int index = first;
            int drawn = 0;
            // The pen is 0.75 points wide converted to drawing units, so the rule is equally thin
            // on screen and on paper.
            using (Pen rulePen = new Pen(Color.Black, 0.75f * fonts.UnitsPerPoint))
            {
                rulePen.DashStyle = DashStyle.Dash;
                while (index < rows.Count && drawn < maxRows)
                {
                    ReceiptRow row = rows[index];
                    // The first row that would cross bottom ends the page, even if later rows are
                    // shorter. Rows are therefore never reordered or split across pages.
                    if (y + row.Height > bottom) break;
                    if (row.Rule)
                    {
                        float middle = y + row.Height / 2f;
                        g.DrawLine(rulePen, left, middle, left + width, middle);
                    }
                    foreach (ReceiptCell cell in row.Cells)
                    {
                        if (cell.Text.Length == 0) continue;
                        // The rectangle is as tall as the whole row, so shorter cells are drawn
                        // starting at the row's top.
                        RectangleF rect = new RectangleF(left + cell.Left * width, y, cell.Width * width, row.Height);
                        using (StringFormat format = CellFormat(cell))
                        {
                            g.DrawString(cell.Text, fonts.Get(cell.Size, cell.Bold), Brushes.Black, rect, format);
                        }
                    }
                    y += row.Height;
                    ++index;
                    ++drawn;
                }
            }
            // An index equal to first tells doc_PrintPage that nothing fit on the page.
            return index;
        }

        private static bool IsBlank(string text)
        {
            return text == null || text.Trim().Length == 0;
        }

        private static string Cell(DataRow dr, string column)
        {
            // A missing column reads as empty, so a detail table lacking, for example, a discount
            // column still prints.
            if (!dr.Table.Columns.Contains(column)) return string.Empty;
            object value = dr[column];
            return value == null || value == DBNull.Value ? string.Empty : value.ToString();
        }

        /// <summary>
        /// 数字列按格式显示；不是数字的照原样显示
        /// </summary>
        private static string Number(DataRow dr, string column, string format)
        {
            string text = Cell(dr, column).Trim();
            if (text.Length == 0) return text;
            double value;
            // Any number style is accepted, including signs, group separators and currency
            // symbols. Text that neither culture parses is returned as read.
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value)
                || double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                // The output uses the current culture's number formatting.
                return value.ToString(format);
            }
            return text;
        }

        /// <summary>
        /// 有中文字形的字体：宋体，没有时用本机装的中文字体。只有中文字形的 Droid Sans Fallback 排在
        /// 中西文都有的字体前面：西文由系统的西文字体补上，打印成 PDF 时文字都能取出
        /// （中西文同在一个 TrueType 字体时，有的 PostScript 转 PDF 程序会丢掉一部分文字）
        /// </summary>
        private static string ReceiptFontFamily()
        {
            // The names are tried in this order, each against all installed families. The list
            // order, not the installation order, decides which family wins, and the installed
            // family's own spelling is returned.
            string[] wanted = { "宋体", "SimSun", "新宋体", "NSimSun", "微软雅黑", "Microsoft YaHei",
                "Droid Sans Fallback", "Noto Sans CJK SC", "WenQuanYi Micro Hei" };
            try
            {
                using (InstalledFontCollection fonts = new InstalledFontCollection())
                {
                    foreach (string name in wanted)
                    {
                        foreach (FontFamily family in fonts.Families)
                        {
                            if (string.Compare(family.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return family.Name;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when no listed font is installed or listing the fonts threw. The generic
            // sans-serif family is used instead.
            return FontFamily.GenericSansSerif.Name;
        }

        #endregion

        #region 屏幕显示

        /// <summary>
        /// 内容变了：重新量纸的高度并重画
        /// </summary>
        private void ReceiptChanged()
        {
            // Returns if the panel does not exist yet. Before the window handle exists only a
            // repaint is queued, and OnLoad does the first layout.
            if (this.pnlPaper == null) return;
            if (this.IsHandleCreated)
            {
                LayoutPaper();
            }
            this.pnlPaper.Invalidate();
        }

        private void LayoutPaper()
        {
            using (Graphics g = this.pnlPaper.CreateGraphics())
            using (ReceiptFonts fonts = new ReceiptFonts(_fontFamily, g.DpiX))
            {
                // 屏幕上以像素为单位
                g.PageUnit = GraphicsUnit.Pixel;
                float dpi = g.DpiX;
                // Example at 96 DPI: the 72 mm printable width is about 272 pixels, and the two 4
                // mm margins add about 30 pixels to the measured height.
                float height = MeasureRows(g, fonts, BuildRows(), MmToInches(PaperWidthMm - 2 * PaperMarginMm) * dpi)
                    + 2 * MmToInches(PaperMarginMm) * dpi;
                // The panel is the full 80 mm wide, about 303 pixels at 96 DPI. Its height is the
                // measured height rounded up, plus 2 pixels.
                this.pnlPaper.Size = new Size((int)Math.Ceiling(MmToInches(PaperWidthMm) * dpi),
                    (int)Math.Ceiling(height) + 2);
            }
            CenterPaper();
        }

        private void CenterPaper()
        {
            // Centres the paper horizontally but keeps it at least 8 pixels from the left. Adding
            // AutoScrollPosition, which is negative when scrolled, places the paper in the panel's
            // scrolled coordinates.
            int x = Math.Max(8, (this.pnlBack.ClientSize.Width - this.pnlPaper.Width) / 2);
            this.pnlPaper.Location = new Point(x + this.pnlBack.AutoScrollPosition.X,
                8 + this.pnlBack.AutoScrollPosition.Y);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This is the first real layout, now that the window handle and the screen DPI are
            // available.
            LayoutPaper();
        }

        private void pnlPaper_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Antialiasing is set only on screen. Printing keeps the printer's default text
            // rendering.
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.PageUnit = GraphicsUnit.Pixel;
            float margin = MmToInches(PaperMarginMm) * g.DpiX;
            // The width comes from the panel's actual client size, so drawing follows whatever
            // size LayoutPaper set.
            float width = this.pnlPaper.ClientSize.Width - 2 * margin;
            List<ReceiptRow> rows = BuildRows();
            using (ReceiptFonts fonts = new ReceiptFonts(_fontFamily, g.DpiX))
            {
                // Rows are rebuilt and measured on every paint, so the screen always reflects the
                // current field values.
                MeasureRows(g, fonts, rows, width);
                DrawRows(g, fonts, rows, 0, margin, margin, width, float.MaxValue, int.MaxValue);
            }
        }

        private void pnlBack_Resize(object sender, EventArgs e)
        {
            CenterPaper();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            myDirPrintBill();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 小票纸面：双缓冲，改大小时重画
        /// </summary>
        private sealed class ReceiptPanel : Panel
        {
            public ReceiptPanel()
            {
                // Double buffering avoids flicker on repaint. ResizeRedraw repaints the whole
                // panel when LayoutPaper changes its size.
                this.DoubleBuffered = true;
                this.ResizeRedraw = true;
            }
        }

        #endregion

        /// <summary>
        /// Builds the controls: a scrolling grey pnlBack holding the white paper panel, and a
        /// bottom strip with the print and close buttons. btnClose is also the form's CancelButton,
        /// so Esc closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBack = new Panel();
            this.pnlPaper = new ReceiptPanel();
            this.pnlButtons = new Panel();
            this.btnPrint = new Button();
            this.btnClose = new Button();
            this.pnlBack.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.AutoScroll = true;
            this.pnlBack.BackColor = SystemColors.AppWorkspace;
            this.pnlBack.Controls.Add(this.pnlPaper);
            this.pnlBack.Dock = DockStyle.Fill;
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Resize += new EventHandler(this.pnlBack_Resize);
            // 
            // pnlPaper
            // 
            this.pnlPaper.BackColor = Color.White;
            this.pnlPaper.Location = new Point(24, 8);
            this.pnlPaper.Name = "pnlPaper";
            this.pnlPaper.Size = new Size(302, 480);
            this.pnlPaper.Paint += new PaintEventHandler(this.pnlPaper_Paint);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnPrint);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(350, 40);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPrint.Location = new Point(176, 7);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(75, 26);
            this.btnPrint.Text = "打印(&P)";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(262, 7);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 26);
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // PosRetailReportForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(350, 560);
            this.Controls.Add(this.pnlBack);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "PosRetailReportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "零售小票";
            this.pnlBack.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
