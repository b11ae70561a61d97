/*
 * Drives the loaded host the way a user would. The tests tick rows in its feature list, click the
 * add-in's toolbar button, and then read the text boxes and buttons that the add-in puts in its
 * window's flowLayoutPanel1. All tests share one host, and each one starts by calling Select.
 * Select hides the window and resets every row's tick, so whatever an earlier test left selected
 * does not carry over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArcMapHost;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ShapeUp;
using ShapeUp.Internal;
using Xunit;

// The add-in keeps its application, window and rows in statics, so all job tests share one loaded host.
public class HostFixture : IDisposable
{
    /// <summary>
    /// Loads sample.txt from the test output folder, so the row numbers and expected texts below
    /// depend on that file.
    /// </summary>
    public readonly MainWindow Host = Program.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.txt"));
    public HostFixture() { Host.Show(); }
    public void Dispose() => Host.Close();
}

// Rows of sample.txt, in list order: 0 Cities 1, 1 Cities 2, 2 Wells 4, 3 Roads 1, 4 Parcels 7, 5 Parcels 8,
// then the second map: 6 Countries 1, 7 Rivers 3.
public class JobTests : IClassFixture<HostFixture>
{
    readonly MainWindow host;
    readonly IDockableWindow window;
    readonly FlowLayoutPanel rows;

    public JobTests(HostFixture fixture)
    {
        host = fixture.Host;
        // The window is found under the id it was registered with when MainWindow read the config.
        window = host.App.DockableWindows[ThisAddIn.IDs.ShapeUp_Add_In_Window];
        // Searches all nested controls; Single fails if the panel is missing or appears more than
        // once.
        rows = (FlowLayoutPanel)host.Controls.Find("flowLayoutPanel1", true).Single();
    }

    string[] Texts => rows.Controls.OfType<RichTextBox>().Select(box => box.Text).ToArray();
    void ClickAddIn() => host.Toolbar.Items[0].PerformClick();
    /// <summary>
    /// The index counts only buttons with that caption, so row 1 is the second listed shape, not
    /// the second control.
    /// </summary>
    void RowButton(int row, string text) => rows.Controls.OfType<System.Windows.Forms.Button>().Where(b => b.Text == text).ElementAt(row).PerformClick();

    // Ticks exactly the given rows while the window is hidden, so the list is not refreshed meanwhile.
    void Select(params int[] items)
    {
        window.Show(false);
        for (int i = 0; i < host.Features.Items.Count; i++)
            host.Features.SetItemChecked(i, items.Contains(i));
    }

    [Fact]
    public void ClickListsTheSelectionOfEveryMapInWebMercatorAndOpensTheWindow()
    {
        // These picks give the five texts in list order. The Cities point, stored at (10,20) in
        // 4326, comes out in metres. The Parcels rings are sorted by the stub's signed area: the
        // first ring sums to -20000, so it is exterior, and the second sums to 7200, so it is a
        // hole, which gives one POLYGON. Rivers has one path, so it gives a LINESTRING.
        Select(0, 2, 3, 4, 7);
        ClickAddIn();
        Assert.True(window.IsVisible());
        Assert.Equal(new[]
        {
            "POINT (1113194.90793274 2273030.92698769)",
            "MULTIPOINT ((100 200), (300 400))",
            "MULTILINESTRING ((111319.490793274 111325.142866385, 1113194.90793274 1118889.97485796), (2226389.81586547 2273030.92698769, 3339584.72379821 3503549.84350437))",
            "POLYGON ((0 0, 0 100, 100 100, 100 0, 0 0), (20 20, 80 20, 80 80, 20 80, 20 20))",
            "LINESTRING (5 5, 15 15, 25 5)",
        }, Texts);
        // Each row is laid out as Copy to Clipboard, Show, then its text box; this checks only the
        // first row.
        Assert.Equal(new[] { "Copy to Clipboard", "Show", "" }, rows.Controls.Cast<Control>().Take(3).Select(c => c is RichTextBox ? "" : c.Text));

        // With nothing selected, a click leaves the panel with no controls at all.
        Select();
        ClickAddIn();
        Assert.Empty(rows.Controls);
    }

    [Fact]
    public void SelectionChangeRefreshesTheListOnlyWhileTheWindowIsOpen()
    {
        Select(0);
        ClickAddIn();
        // The window is still open here, so this tick alone rebuilds the list to two rows.
        host.Features.SetItemChecked(2, true);
        Assert.Equal(2, Texts.Length);

        window.Show(false);
        // While the window is hidden, a tick leaves the list as it was.
        host.Features.SetItemChecked(3, true);
        Assert.Equal(2, Texts.Length);
    }

    [Fact]
    public void ShowFlashesTheOriginalShapeTwice()
    {
        Select(0);
        ClickAddIn();
        var display = (ScreenDisplayClass)((IMxDocument)host.App.Document).ActiveView.ScreenDisplay;
        display.Draws.Clear();
        RowButton(0, "Show");
        // Show draws the shape twice with the NotXOr pen, in its stored 4326 coordinates rather
        // than the Web Mercator ones in the text.
        Assert.Equal(2, display.Draws.Count);
        foreach (var draw in display.Draws)
        {
            Assert.Equal("DrawPoint", draw.Method);
            Assert.Equal(esriRasterOpCode.esriROPNotXOrPen, draw.ROP2);
            var point = (IPoint)draw.Geometry;
            Assert.Equal((10.0, 20.0, 4326), (point.X, point.Y, point.SpatialReference.FactoryCode));
        }
    }

    [Fact]
    public void CopyPutsTheRowsWktOnTheClipboard()
    {
        Select(2, 4);
        ClickAddIn();
        // With rows 2 and 4 selected, the second Copy button copies the Parcels polygon.
        RowButton(1, "Copy to Clipboard");
        Assert.Equal(Texts[1], Clipboard.GetText());
    }

    [Fact]
    public void ResizingTheWindowResizesTheTextBoxes()
    {
        Select(0, 2);
        ClickAddIn();
        int width = rows.Width;
        host.Width += 200;
        Assert.Equal(width + 200, rows.Width);
        // Each text box follows the panel width, staying 10 narrower.
        Assert.All(rows.Controls.OfType<RichTextBox>(), box => Assert.Equal(rows.Width - 10, box.Width));
    }

    [Fact]
    public void StartupObjectKeepsTheFirstHookAndAddsLaterOnesOnce()
    {
        AddInStartupObject first = AddInStartupObject.GetThis();
        var later = new AddInStartupObject();
        // Only the first loaded instance is kept. A later Load returns false but still adds its
        // hook to the first instance, and only if that hook is not already there, so loading "a"
        // twice stores it once.
        Assert.False(later.Load("a"));
        later.Load("a");
        later.Load("b");
        Assert.Same(first, AddInStartupObject.GetThis());
        Assert.Same(host.App, AddInStartupObject.GetHook<IMxApplication>());
        // GetHook returns the first hook of the asked type, so "a" wins over "b".
        Assert.Equal("a", AddInStartupObject.GetHook<string>());
        var hooks = (List<object>)typeof(AddInStartupObject).GetField("m_addinHooks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(first);
        Assert.Equal(new object[] { host.App, "a", "b" }, hooks);

        first.Unload();
        Assert.Null(AddInStartupObject.GetThis());
        Assert.Null(AddInStartupObject.GetHook<IMxApplication>());
        // After Unload, a load succeeds again and leaves the add-in loaded for the other tests.
        Assert.True(first.Load(host.App));
    }
}
