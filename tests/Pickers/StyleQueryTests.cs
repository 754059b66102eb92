/*
 * Checks the style query and style list controls against the head-office server of the shared
 * "Servers" fixture, whose settings are applied before ADMIN is loaded. The main test walks the
 * query control's modes in turn, moving all, the expired styles, picked styles, an attribute
 * filter and a barcode file, and reads each result from MakeSelectedStyles. The barcode file is
 * picked in a real file dialog, which a FormDriver answers with two callbacks: the first sends the
 * dialog to the file's folder, the second opens the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaLor.BaseModule;
using Xunit;

namespace Program.Tests.Pickers
{
    /// <summary>
    /// The style query control reads its styles and SKUs through the remote data mode, so from the head-office server.
    /// </summary>
    [Collection("Servers")]
    public class StyleQueryTests : IDisposable
    {
        private readonly Form host = new Form { Width = 1000, Height = 500 };

        public StyleQueryTests(Servers servers)
        {
            // Settings come first, so the cache refresh in LoadAs already runs under them.
            servers.UseSettings();
            PickerTests.LoadAs("ADMIN", "HQ");
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private static IEnumerable<Control> All(Control c)
        {
            // Depth first: each child is followed by all of its own descendants, so controls
            // nested in panels of the dialog are found too.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        private static string[] Left(StyleQueryControl q)
        {
            // Unlike PickerTests' Column, a null cell here throws.
            return FormDriver.Get<DataGridView>(q, "myGridLeft").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
        }

        [Fact]
        public void StyleQueryGivesAllPickedAttributeAndImportedBarcodeResults()
        {
            StyleQueryControl q = new StyleQueryControl { Dock = DockStyle.Fill };
            host.Controls.Add(q);
            host.Show();
            Application.DoEvents();
            // Expired styles are not listed at first: only ST001 and ST002 show.
            Assert.Equal(new[] { "ST001", "ST002" }, Left(q));
            // Moving all takes the shown styles only: the expired one stays on the left.
            FormDriver.Get<Button>(q, "button2RightAll").PerformClick();
            FormDriver.Get<CheckBox>(q, "checkOutDate").Checked = true;
            Assert.Equal(new[] { "ST900" }, Left(q));
            FormDriver.Get<Button>(q, "button2LeftAll").PerformClick();
            Assert.Equal(new[] { "ST001", "ST002", "ST900" }, Left(q));

            FormDriver.Get<RadioButton>(q, "rbAll").Checked = true;
            // rbAll gives "$ALL" whatever is on the right; after rbMulti, moving row 1 gives ST002
            // alone.
            Assert.Equal("$ALL", q.MakeSelectedStyles());
            FormDriver.Get<RadioButton>(q, "rbMulti").Checked = true;
            DataGridView left = FormDriver.Get<DataGridView>(q, "myGridLeft");
            left.CurrentCell = left.Rows[1].Cells[0];
            FormDriver.Get<Button>(q, "button2Right").PerformClick();
            Assert.Equal("ST002", q.MakeSelectedStyles());

            StyleAttribTaskPane pane = FormDriver.Get<StyleAttribTaskPane>(q, "styleAttribTaskPane1");
            ((CheckedListBox)pane.TaskFrames[0].Controls[0]).SetItemChecked(0, true);
            FormDriver.Get<RadioButton>(q, "rbAttr").Checked = true;
            // Ticking the first item of the first attribute pane gives this expression.
            Assert.Equal("Attrib = (Attrib1='S' ) and (1=1)", q.MakeSelectedStyles());

            // The barcode file is chosen in the file dialog; the unknown barcode is left out.
            // The dialog may start in a virtual folder (Desktop, when the last folder is gone), where a full path is not
            // opened; it is first sent to the file's own folder.
            string dir = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "barcodes.txt");
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, "条码\t数量\nST00101M\t1\nST00201L\t2\nNOSUCH\t1\n");
            // Each callback finds the first visible form other than the host, types its text into
            // the editable combo box and clicks the Open button; it returns false while no such
            // form is showing.
            Func<string, Func<bool>> open = text => () =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != host && f.Visible);
                if (dialog == null) return false;
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = text;
                All(dialog).OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
                return true;
            };
            using (FormDriver driver = new FormDriver(open(dir), open(file)))
            {
                FormDriver.Get<RadioButton>(q, "rbSku").Checked = true;
                driver.Check();
            }
            Directory.Delete(dir, true);
            Assert.Equal("SKU = ST00101M,ST00201L", q.MakeSelectedStyles());
        }

        [Fact]
        public void StyleListShowsTheStylesOfTheTypedPrefixOnEnter()
        {
            StyleQueryViewControl q = new StyleQueryViewControl { Dock = DockStyle.Fill };
            host.Controls.Add(q);
            host.Show();
            Application.DoEvents();
            FormDriver.Get<CheckBox>(q, "cbInputStyle").Checked = true;
            PickerTests.TypeAndEnter(q, "textStyle", "ST002");
            // Enter with the input box ticked selects the typed style.
            Assert.Equal("ST002", q.MakeSelectedStyles());
        }
    }
}
