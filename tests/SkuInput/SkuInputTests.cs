/*
 * Drives the barcode and style entry control inside a small host form, for its scan,
 * style-colour-size, matrix-dialog and filter modes, and records the events it raises and the rows
 * it returns. It also tests the matrix tables directly, the size-caption parameter, the text
 * import form and the step wizard. Every UI test runs its steps through a FormDriver while the
 * form's message loop is running, and reads the captured message boxes from driver.Messages. The
 * constructor resets the shared user, the unique-code length and five caches before each test,
 * because tests change them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using Xunit;

namespace Program.Tests.SkuInput
{
    /// <summary>
    /// EldaLor.BaseModule's barcode and style entry (SkuInputControl with its colour x size dialog), the size-matrix tables, the text
    /// import form and the wizard base, on the head-office sample (styles ST001/ST002, colours 01/02, sizes M/L).
    /// </summary>
    public class SkuInputTests
    {
        /// <summary>
        /// Static, so the head-office sample is created once for the class, while the constructor
        /// re-selects it before every test.
        /// </summary>
        private static readonly string dataDir = TestDb.CreateHeadOffice();

        public SkuInputTests()
        {
            TestDb.UseDataDirectory(dataDir);
            CommonGlobal.UserId = "ADMIN";
            // The scan test sets this to 4, so it is reset here to keep later tests from stripping
            // a 4-character suffix from their input.
            OlyBillHelper.OlyLength = 0;
            foreach (string key in new[] { MyTDefStyleCache.CACHEKEY, MyTDefSkuCache.CACHEKEY, MyColorCache.CACHEKEY, MySizeCache.CACHEKEY, MySysParameterCache.CACHEKEY })
            {
                // Refreshing these caches makes lookups match the sample data even if an earlier
                // test changed it.
                SharedCacheData.CacheItems[key].RefreshUpdateNoThd();
            }
        }

        /// <summary>Runs the steps while the host window runs its message loop, then closes it.</summary>
        private static FormDriver Run(Form host, params Func<bool>[] steps)
        {
            List<Func<bool>> all = new List<Func<bool>>(steps);
            // The closing step is appended last so Application.Run returns once the test's own
            // steps have finished.
            all.Add(() => { host.Close(); return true; });
            FormDriver driver = new FormDriver(all.ToArray());
            driver.Run(() => Application.Run(host));
            driver.Dispose();
            // Dispose comes before Check, and the driver is returned so callers can read the
            // message boxes it collected.
            driver.Check();
            return driver;
        }

        /// <summary>A bill-like host: the entry bar, the style list it completes from, and a log of its events.</summary>
        private class Host : Form
        {
            public readonly SkuInputControl Input = new SkuInputControl();
            public readonly MyDataGridView Styles = new MyDataGridView();
            public readonly List<string> Events = new List<string>();
            /// <summary>
            /// Stays null until a SkuReturnedEvent fires. Each return replaces it with a copy of
            /// that event's table, so it holds only the latest return.
            /// </summary>
            public ReturnSkuInputTable Lines;

            public Host(SkuInputMode mode)
            {
                Styles.AddTextBoxColumn("Style", "款号", 100);
                Styles.MyDataSource.DataSource = SharedData.DataCacheTDefStyle;
                Styles.MyDataSource.DataMember = "TDefStyle";
                Controls.Add(Input);
                Controls.Add(Styles);
                // The control's key handler is wired to its text box here, so Enter drives it the
                // same way a keypress would.
                Input.textSku.KeyDown += (s, e) => Input.textSku_KeyDown(s, e);
                Input.SkuNotExistEvent += (s, e) => Events.Add("NotExist " + e.Text);
                Input.SkuReturningEvent += (s, e) => Events.Add("Returning " + e.Text + " " + e.Sku);
                Input.SkuReturnedEvent += (s, e) => { Events.Add("Returned " + e.Text); Lines = (ReturnSkuInputTable)e.SkuTable.Copy(); };
                Input.StyleReturnedEvent += (s, e) => Events.Add("Style " + e.Style);
                // The style view and the mode are set in Load, when the host is already running
                // its message loop.
                Load += (s, e) => { Input.ViewStyle = Styles; Input.InputMode = mode; };
            }

            public void Enter(string text)
            {
                Input.InputText = text;
                // Calls the key handler with Return directly, so no real keyboard input is needed.
                Input.textSku_KeyDown(Input.textSku, new KeyEventArgs(Keys.Return));
            }

            public string[] Rows(params string[] cols)
            {
                // Each row becomes the requested column values joined by spaces, for example
                // "ST00101M 圆领T恤 1 ST00101M".
                return Lines.Rows.Cast<DataRow>().Select(r => string.Join(" ", cols.Select(c => r[c].ToString()))).ToArray();
            }
        }

        private static void PressEnter(Control box)
        {
            // OnKeyPress is protected on Control, so it is called through reflection with a
            // carriage return to act as Enter in that box.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { new KeyPressEventArgs('\r') });
        }

        [Fact]
        public void ScanAddsKnownBarcodesWithOrWithoutAUniqueCodeAndReportsUnknownOnes()
        {
            Host host = new Host(SkuInputMode.SkuScan);
            List<string[]> lines = new List<string[]>();
            FormDriver driver = Run(host, () =>
            {
                host.Enter("ST00101M");
                lines.Add(host.Rows("Sku", "StyleName", "Qty", "InputText"));
                // With the unique-code length still 0, the 12-character code is not a barcode, so
                // it raises NotExist and shows one message.
                host.Enter("ST00102M0007");
                OlyBillHelper.OlyLength = 4;
                // With the length set to 4, the last four characters "0007" are cut off. The
                // lookup then finds ST00102M, while InputText keeps the full scan.
                host.Enter("ST00102M0007");
                lines.Add(host.Rows("Sku", "Clr", "SizeId", "InputText"));
                host.Enter("ST00199X0001");
                return true;
            });
            Assert.Equal(new[] { "ST00101M 圆领T恤 1 ST00101M" }, lines[0]);
            Assert.Equal(new[] { "ST00102M 02 M ST00102M0007" }, lines[1]);
            Assert.Equal(new[] { "Returning ST00101M ST00101M", "Returned ST00101M", "NotExist ST00102M0007",
                "Returning ST00102M0007 ST00102M", "Returned ST00102M", "NotExist ST00199X0001" }, host.Events);
            // Two message boxes are expected, one for each NotExist: ST00102M0007 before the
            // length change and ST00199X0001.
            Assert.Equal(2, driver.Messages.Count(m => m.StartsWith("条码[ST00")));
            // Once OlyLength is 4, the unique code is in use for the TBusSaleOly bill but not for
            // an empty bill name.
            Assert.True(OlyBillHelper.GetOlyUse("TBusSaleOly", BillOperationState.AddNew));
            Assert.False(OlyBillHelper.GetOlyUse("", BillOperationState.AddNew));
        }

        [Fact]
        public void ACancelledReturningAddsNothing()
        {
            Host host = new Host(SkuInputMode.SkuScan);
            // This handler is added after the host's logging handler, so the Returning event is
            // still logged but the line is cancelled.
            host.Input.SkuReturningEvent += (s, e) => e.Cancel = true;
            Run(host, () => { host.Enter("ST00101M"); return true; });
            Assert.Equal(new[] { "Returning ST00101M ST00101M" }, host.Events);
            // No SkuReturnedEvent fired, so Lines was never set.
            Assert.Null(host.Lines);
        }

        [Fact]
        public void StyleColourAndSizeGiveTheirBarcode()
        {
            Host host = new Host(SkuInputMode.StyleClrSize);
            string[] found = null;
            FormDriver driver = Run(host, () =>
            {
                host.Enter("ST001");
                // The style is entered twice before the colour and size boxes are filled, the same
                // way the matrix and filter tests enter it.
                host.Enter("ST001");
                host.Input.textClr.Text = "02";
                host.Input.textSixe.Text = "M";
                PressEnter(host.Input.textSixe);
                found = host.Rows("Sku", "StyleName", "ClrName", "SizeName", "Qty");
                host.Input.InputText = "ST001";
                // InputText is reset to the style, and only the size is changed to XL. The colour
                // box still holds 02.
                host.Input.textSixe.Text = "XL";
                PressEnter(host.Input.textSixe);
                return true;
            });
            Assert.Equal(new[] { "ST00102M 圆领T恤 [02]白色 M码 1" }, found);
            // Only the missing XL combination produces a message box; the earlier entries produce
            // none.
            Assert.Equal(new[] { "款号:ST001 颜色:02 尺寸:XL 不存在." }, driver.Messages);
        }

        [Fact]
        public void AStyleOpensTheColourSizeDialogWhoseQuantitiesComeBackAsLines()
        {
            Host host = new Host(SkuInputMode.StyleMatrix);
            string[] captions = null;
            FormDriver driver = Run(host, () =>
            {
                host.Enter("ST001");
                host.Enter("ST001");
                return true;
            }, () =>
            {
                SkuInputForm f = FormDriver.Find<SkuInputForm>();
                if (f == null) return false;
                DataGridView grid = FormDriver.Get<DataGridView>(f, "ViewSku");
                captions = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText)
                    .Concat(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ClrName"].Value.ToString())).ToArray();
                MatrixSkuInputTable m = f.DataSku;
                m.Rows[0][m.SizeColumns[0]] = 2;
                m.Rows[0][m.SizeColumns[1]] = 0;
                // Row 0 is colour 01 and row 1 is colour 02. The 0 in row 0 under L and the empty
                // cell in row 1 under L produce no lines, leaving the two lines asserted below.
                m.Rows[1][m.SizeColumns[0]] = 3;
                FormDriver.Fill(f, "myButton1");
                return true;
            });
            Assert.Equal(new[] { "颜色", "M码", "L码", "[01]黑色", "[02]白色" }, captions);
            Assert.Equal(new[] { "ST00101M [01]黑色 M码 2", "ST00102M [02]白色 M码 3" }, host.Rows("Sku", "ClrName", "SizeName", "Qty"));
            // The dialog returns the lines without a Returning event, and the entry text is
            // cleared afterwards.
            Assert.Equal(new[] { "Returned ST001" }, host.Events);
            Assert.Equal("", host.Input.InputText);
        }

        [Fact]
        public void FilterModeReturnsThePickedStyle()
        {
            Host host = new Host(SkuInputMode.StyleFilter);
            Run(host, () =>
            {
                host.Enter("ST002");
                host.Enter("ST002");
                return true;
            });
            Assert.Equal(new[] { "Style ST002" }, host.Events);
        }

        private static string[] Sizes(MatrixSizeTable t)
        {
            // Each size column is written as caption=SizeId, with SizeId values joined by "|", for
            // example "M码=M".
            return t.SizeColumns.Select(c => c.Caption + "=" + string.Join("|", c.SizeId)).ToArray();
        }

        [Fact]
        public void MatrixTablesTakeTheirColumnsAndRowsFromTheCaches()
        {
            MatrixSkuInputTable m = new MatrixSkuInputTable();
            m.AddSizeCols("ST001");
            m.AddClrRows("ST001");
            Assert.Equal(new[] { "M码=M", "L码=L" }, Sizes(m));
            // AddClrRows adds one row per colour of the style, with its code, its bracketed name
            // and a DPrice of 99.
            Assert.Equal(new[] { "01 [01]黑色 99", "02 [02]白色 99" },
                m.Rows.Cast<DataRow>().Select(r => r["Clr"] + " " + r["ClrName"] + " " + r["DPrice"]).ToArray());

            // Lines: one per cell of at least 1; empty, zero and negative cells give none.
            m.Rows[0][m.SizeColumns[0]] = 2;
            m.Rows[0][m.SizeColumns[1]] = -1;
            m.Rows[1][m.SizeColumns[1]] = 0;
            ReturnSkuInputTable lines = new ReturnSkuInputTable();
            // Row 0: M=2 gives a line, L=-1 gives none. Row 1: M is empty and L=0, so it gives
            // none. That leaves one line from the matrix.
            lines.GenReturnTable(m);
            // AddSku appends its line after the matrix lines. Its colour name is the plain name,
            // without the bracketed code the matrix shows.
            lines.AddSku("x", "ST00201L", 5);
            Assert.Equal(new[] { "ST00101M M码 2", "ST00201L L码 5" },
                lines.Rows.Cast<DataRow>().Select(r => r["Sku"] + " " + r["SizeName"] + " " + r["Qty"]).ToArray());
            Assert.Equal("黑色", lines.Rows[1]["ClrName"]);

            // GenSkuRow rebuilds the table for the barcode's style. Columns become ST002's only
            // size, L, and row 0 holds colour 01 with the given 4.
            Assert.True(m.GenSkuRow("ST00201L", "4"));
            Assert.Equal(new[] { "L码=L" }, Sizes(m));
            Assert.Equal("ST002 休闲夹克 [01]黑色 4", string.Join(" ", new[] { "Style", "StyleName", "ClrName" }
                .Select(c => m.Rows[0][c].ToString()).Concat(new[] { m.Rows[0][m.SizeColumns[0]].ToString() })));

            MatrixOrderStyleData order = new MatrixOrderStyleData();
            order.InitMatrix();
            MatrixOrderRptData rpt = new MatrixOrderRptData();
            rpt.InitMatrix();
            // InitMatrix names the size columns with a Z1_ prefix. The report version makes them
            // double, and it holds two tables against the order version's matrix.
            Assert.Equal(new[] { "M=Z1_M", "L=Z1_L" }, Sizes(order.MatrixTable));
            Assert.Equal(typeof(double), rpt.MatrixTable.SizeColumns[0].DataType);
            Assert.Equal(Sizes(order.MatrixTable), Sizes(rpt.MatrixTable));
            Assert.Equal(2, rpt.Tables.Count);
        }

        [Fact]
        public void UnknownBarcodeOrStyleLeavesTheMatrixAsItWas()
        {
            MatrixSkuInputTable m = null;
            bool made = true;
            Form host = new Form();
            FormDriver driver = Run(host, () =>
            {
                m = new MatrixSkuInputTable();
                m.AddSizeCols("ST001");
                // Unknown input leaves the two size columns and the empty rows as they were. Each
                // case shows one message box, which is why this runs under a host form.
                made = m.GenSkuRow("NOSKU", "1");
                m.AddClrRows("NOSTYLE");
                return true;
            });
            Assert.False(made);
            Assert.Equal(2, m.SizeColumns.Count);
            Assert.Equal(0, m.Rows.Count);
            Assert.Equal(new[] { "条码[NOSKU]不存在。", "未找到款号[NOSTYLE]。" }, driver.Messages);
        }

        [Theory]
        [InlineData("1", "M")]
        [InlineData("2", "M码")]
        [InlineData("3", "[M]M码")]
        [InlineData("0", "[M]M码")]
        public void SizeCaptionsFollowParameterC0111(string value, string caption)
        {
            // C0111 lives in the shared parameter cache, so it is restored in finally for the
            // tests that follow.
            MySysParameterData.TSysParmRow row = SharedData.DataTSysParameter.TSysParm.FindByParmId("C0111");
            string old = row.ParmValue;
            row.ParmValue = value;
            try
            {
                MatrixSkuInputTable m = new MatrixSkuInputTable();
                m.AddSizeCols("ST001");
                // Values 1 and 2 give the size id or the size name alone. Both 3 and 0 give
                // "[M]M码".
                Assert.Equal(caption, m.SizeColumns[0].Caption);
            }
            finally
            {
                row.ParmValue = old;
            }
        }

        [Fact]
        public void TextImportSplitsOnSpacesAndTabsStopsAtAnIrregularLineAndClears()
        {
            string file = Path.Combine(dataDir, "import.txt");
            ImportTextForm form = new ImportTextForm();
            DataGridView grid = FormDriver.Get<DataGridView>(form, "myDataGridView1");
            MethodInfo import = typeof(ImportTextForm).GetMethod("ImportText", BindingFlags.Instance | BindingFlags.NonPublic);
            List<string> seen = new List<string>();
            FormDriver driver = Run(form, () =>
            {
                // The first line sets two columns, named 列0 and 列1. The empty line is skipped, the
                // tab splits like a space, and "ST00201L" alone leaves its second cell empty.
                File.WriteAllText(file, "ST00101M 2\n\nST00102M\t3\nST00201L\n");
                import.Invoke(form, new object[] { file, grid });
                seen.Add(string.Join(",", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)));
                seen.Add(string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value)));
                // "B 2 x" has three fields against the first line's two. Import stops there with
                // one message box, and only "A 1" remains in the grid, replacing the earlier rows.
                File.WriteAllText(file, "A 1\nB 2 x\nC 3\n");
                import.Invoke(form, new object[] { file, grid });
                seen.Add(grid.Rows.Count.ToString());
                FormDriver.Get<ToolStripButton>(form, "b1DelAll").PerformClick();
                // Delete-all clears the rows but keeps both columns.
                seen.Add(grid.Rows.Count + " " + grid.Columns.Count);
                return true;
            });
            Assert.Equal(new[] { "列0,列1", "ST00101M 2,ST00102M 3,ST00201L ", "1", "0 2" }, seen);
            Assert.Equal(new[] { "数据格式不规则." }, driver.Messages);
        }

        private class Step : StepControlBase
        {
            public bool Valid = true;

            public Step()
            {
                // Clearing Valid makes this step refuse to move forward from itself.
                StepPreNextValidate += (s, e) => e.Cancel = !Valid;
            }
        }

        private class Wizard : StepFormBase
        {
            public readonly Step[] Steps = { new Step(), new Step(), new Step() };
            public readonly List<string> Shown = new List<string>();

            protected override void OnLoadSteps()
            {
                for (int i = 0; i < Steps.Length; i++)
                {
                    AddStep(i, Steps[i]);
                    // Each time a step is shown it logs its index, the direction and the step it
                    // came from. The first step shows "-" because it has no previous step.
                    Steps[i].StepShown += (s, e) => Shown.Add(((Step)s).StepIndex + " " + e.Direction + " " + (e.LastControl == null ? "-" : e.LastControl.StepIndex.ToString()));
                }
            }
        }

        [Fact]
        public void WizardMovesNextBackAndToAStepRefusesAnInvalidStepAndFinishesWithOK()
        {
            Wizard w = new Wizard();
            List<string> buttons = new List<string>();
            Action note = () => buttons.Add(w.CurrentStep.StepIndex + " " + w.buttonNext.Text + " " + w.buttonPrev.Enabled);
            // No close step is added. The final Next click on the last step ends Application.Run
            // by finishing with DialogResult OK.
            FormDriver driver = new FormDriver(() =>
            {
                note();
                w.buttonNext.PerformClick();
                note();
                w.Steps[1].Valid = false;
                // Step 1 is invalid now, so Next keeps the wizard on step 1 and no StepShown entry
                // is logged.
                w.buttonNext.PerformClick();
                note();
                w.buttonPrev.PerformClick();
                note();
                // On the last step Next becomes the finish button, and Previous stays disabled
                // while IsFinishCanBack is false. The Previous click below therefore has no
                // effect.
                w.MoveTo(2);
                note();
                w.buttonPrev.PerformClick();
                w.IsFinishCanBack = true;
                w.MoveTo(1);
                // MoveNext reaches step 2 even though step 1 is still invalid, as the "2 NextStep
                // 1" entry shows; only the Next button click was refused earlier.
                w.MoveNext();
                note();
                w.buttonNext.PerformClick();
                return true;
            });
            driver.Run(() => Application.Run(w));
            driver.Dispose();
            driver.Check();
            Assert.Equal(new[] { "0 下一步(&N) False", "1 下一步(&N) True", "1 下一步(&N) True", "0 下一步(&N) False",
                "2 完成(&O) False", "2 完成(&O) True" }, buttons);
            Assert.Equal(new[] { "0 InitialStep -", "1 NextStep 0", "0 PreviousStep 1", "2 Jump 0", "1 Jump 2", "2 NextStep 1" }, w.Shown);
            Assert.Equal(DialogResult.OK, w.DialogResult);
        }
    }
}
