using RenlaTo.Commands.UIAutomation.Library.NativeBrowser;
using RenlaTo.Core.Engine;
using RenlaTo.Core.Model.ApplicationModel;
using RenlaTo.Core.Model.AutomationModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static RenlaTo.Commands.UIAutomation.Library.Desktop.DesktopExecutionHelper;

namespace RenlaTo.Commands.UIAutomation.Tests
{
    /// <summary>
    /// Starts chromium on the tests' page once, as the example does, and ends it after the tests.
    /// </summary>
    public class BrowserFixture : IDisposable
    {
        public AutomationEngineInstance Engine { get; } = new AutomationEngineInstance();
        public Process Browser { get; }

        /// <summary>
        /// Through IClassFixture one browser serves every test in the class, so a test sees page
        /// state left by the ones before it.
        /// </summary>
        public BrowserFixture()
        {
            var timeToEnd = DateTime.Now.AddSeconds(30);
            var page = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "page.html")).AbsoluteUri;
            NativeBrowserExecutionHelper.CreateBrowserApplication("chromium", page, timeToEnd, Engine, "");
            Browser = NativeBrowserExecutionHelper.GetActivatedBrowserProcess("chromium", timeToEnd, Engine, "Normal");
            Engine.Variables["vBrowser"] = new OBAppInstance { Value = Browser };
        }

        public void Dispose()
        {
            // Runs once, after the last test of the class.
            Browser.Kill();
        }
    }

    public class NativeBrowserFunctionsTests : IClassFixture<BrowserFixture>
    {
        private const string Text = "//p[@id='text']";
        private const string Name = "//input[@id='name']";
        private const string Missing = "//p[@id='missing']";
        private readonly BrowserFixture _browser;

        public NativeBrowserFunctionsTests(BrowserFixture browser)
        {
            _browser = browser;
        }

        private Task<object> Perform(string xPath, DesktopAction action, params object[] inputs)
        {
            // Default: a 10 second timeout and no wait for visibility.
            return PerformWithin(10, "No", xPath, action, inputs);
        }

        private Task<object> PerformWithin(int timeout, string waitForVisible, string xPath, DesktopAction action, params object[] inputs)
        {
            // The deadline is taken from the same timeout, so a short timeout also ends the action
            // early.
            return NativeBrowserFunctions.PerformBrowserAction(_browser.Engine, "vBrowser", new AutomationSelector { XPath = xPath },
                timeout, DateTime.Now.AddSeconds(timeout), waitForVisible, action, inputs);
        }

        /// <summary>
        /// Points USER32_LOG at a new temp file and returns its path; the tests read the recorded
        /// calls back from it, one per line. The variable stays set for the whole process.
        /// </summary>
        private static string RecordUser32()
        {
            var log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("USER32_LOG", log);
            return log;
        }

        [Fact]
        public async Task WaitForVisibleReadsAVisibleElementAndThrowsOnAHiddenOne()
        {
            Assert.Equal("Hello page", await PerformWithin(10, "Yes", Text, DesktopAction.GetText));
            // A 1 second timeout keeps the failing wait short.
            var error = await Assert.ThrowsAsync<Exception>(() => PerformWithin(1, "Yes", "//p[@id='hidden']", DesktopAction.GetText));
            Assert.Equal("Element was not found and visible within the allowed time.", error.Message);
        }

        [Fact]
        public async Task CaptureElementRegionGivesTheElementsBoxOnTheScreen()
        {
            // Expects a 200 by 30 box; the position may be negative.
            Assert.Matches(@"^\[-?\d+,-?\d+,200,30\]$", (string)await Perform(Text, DesktopAction.CaptureElementRegion));
        }

        [Fact]
        public async Task SetTextReplacesOrAppendsAndClearElementEmpties()
        {
            await Perform(Name, DesktopAction.SetText, "ab", "Simulated Input", "No", "Yes", "No");
            // The fourth input chooses: "Yes" replaces the value, "No" appends, so the field ends
            // as "abcd".
            await Perform(Name, DesktopAction.SetText, "cd", "Simulated Input", "No", "No", "No");
            Assert.Equal("abcd", await Perform(Name, DesktopAction.GetElementProperty, "value"));

            await Perform(Name, DesktopAction.ClearElement, "Simulated Input", "No");
            Assert.Equal("", await Perform(Name, DesktopAction.GetElementProperty, "value"));
        }

        [Fact]
        public async Task SetSecureTextSetsThePlainText()
        {
            await Perform(Name, DesktopAction.SetSecureText, new NetworkCredential("", "secret").SecurePassword, "Simulated Input", "No", "Yes", "No");
            Assert.Equal("secret", await Perform(Name, DesktopAction.GetElementProperty, "value"));
        }

        [Fact]
        public async Task SimulatedLeftClickClicksInThePage()
        {
            // A click that opens no new window returns null.
            Assert.Null(await Perform("//button", DesktopAction.ClickElement, "Simulated Click", 0, 0, "Left Click", "", "No"));
            Assert.Equal("clicked", await Perform("//button", DesktopAction.GetText));
        }

        [Fact]
        public async Task NewWindowClickReturnsTheBrowserAndTheLinkedPageAnswers()
        {
            // With "New Window" the click returns the browser's own process, not a new one.
            var process = (Process)await Perform("//a[@id='link']", DesktopAction.ClickElement, "Simulated Click", 0, 0, "Left Click", "New Window", "Yes");
            Assert.Equal(_browser.Browser.Id, process.Id);

            // The new window opens after the launcher hands the url over.
            var deadline = DateTime.Now.AddSeconds(10);
            // Polls every 250 ms for up to 10 seconds; the assert after it fails with the last
            // value seen.
            while (!((string)await Perform(Text, DesktopAction.GetElementProperty, "baseURI")).EndsWith("?linked") && DateTime.Now < deadline)
                Thread.Sleep(250);
            Assert.EndsWith("?linked", (string)await Perform(Text, DesktopAction.GetElementProperty, "baseURI"));
        }

        [Fact]
        public async Task MouseActionsPutTheCursorAtTheElementsPointPlusTheAdjustment()
        {
            // The region text "[x,y,w,h]" becomes four ints.
            var region = ((string)await Perform(Text, DesktopAction.CaptureElementRegion)).Trim('[', ']').Split(',').Select(int.Parse).ToArray();
            // The element's centre: half of its 200 by 30 box. A region of [40,60,200,30] gives
            // 140,75.
            int x = region[0] + 100, y = region[1] + 15;
            var log = RecordUser32();

            // The 5 and 7 shift the point from the centre; a right click records SetCursorPos and
            // then a right button down (0x0008) and up (0x0010).
            await Perform(Text, DesktopAction.ClickElement, "Simulated Click", 5, 7, "Right Click", "", "No");
            // "Move Cursor" only moves, shifted here by 1 and 2.
            await Perform(Text, DesktopAction.HoverOverElement, 0, 1, 2, "Move Cursor");

            Assert.Equal(new[] { $"SetCursorPos {x + 5} {y + 7}", $"mouse_event 0x0008 {x + 5} {y + 7} 0", $"mouse_event 0x0010 {x + 5} {y + 7} 0",
                $"SetCursorPos {x + 1} {y + 2}" }, File.ReadAllLines(log));
        }

        [Fact]
        public async Task SimulatedHoverFiresHoverInThePage()
        {
            await Perform("//p[@id='hover']", DesktopAction.HoverOverElement, 0, 0, 0, "Simulate Hover");
            Assert.Equal("hovered", await Perform("//p[@id='hover']", DesktopAction.GetText));
        }

        [Fact]
        public async Task SendKeySendsTheKeyActionsAndReleasesTheKeysStillDown()
        {
            var keys = new DataTable();
            keys.Columns.Add("Selected Key");
            keys.Columns.Add("Selected Action");
            keys.Rows.Add("ShiftKey", "Key Down");
            keys.Rows.Add("A", "Key Press");
            var log = RecordUser32();

            await Perform(Name, DesktopAction.SendKey, keys, "Yes", "No");

            // 16 and 65 are the virtual-key codes of Shift and A, and 0x0002 marks a key up. The
            // press sends A down and up, and Shift, left down by its row, is released last.
            Assert.Equal(new[] { "keybd_event 16 0 0x0000", "keybd_event 65 0 0x0000", "keybd_event 65 0 0x0002", "keybd_event 16 0 0x0002" },
                File.ReadAllLines(log));

            // A key that isn't known fails the action instead of escaping after it has returned.
            keys.Rows.Add("NoSuchKey", "Key Press");
            await Assert.ThrowsAsync<ArgumentException>(() => Perform(Name, DesktopAction.SendKey, keys, "Yes", "No"));
        }

        [Fact]
        public async Task ElementExistsAndWaitForElementToExistTellAMissingElement()
        {
            Assert.True((bool)await Perform(Text, DesktopAction.ElementExists));
            // A missing element gives false instead of throwing.
            Assert.False((bool)await PerformWithin(1, "No", Missing, DesktopAction.ElementExists));

            Assert.Null(await Perform(Text, DesktopAction.WaitForElementToExist));
            var error = await Assert.ThrowsAsync<Exception>(() => PerformWithin(1, "No", Missing, DesktopAction.WaitForElementToExist));
            Assert.Equal("Element not found!", error.Message);
        }

        [Fact]
        public async Task CheckBoxToggleStateIsSetAndRead()
        {
            await Perform("//input[@id='check']", DesktopAction.SetCheckBoxElementToggleState, "Check");
            Assert.True((bool)await Perform("//input[@id='check']", DesktopAction.GetCheckBoxElementToggleState));
            await Perform("//input[@id='check']", DesktopAction.SetCheckBoxElementToggleState, "Uncheck");
            Assert.False((bool)await Perform("//input[@id='check']", DesktopAction.GetCheckBoxElementToggleState));
        }

        [Fact]
        public async Task DropdownOptionsAreListedAndSet()
        {
            // "value" lists the options' values; setting by the text "Beta" selects the value "b".
            Assert.Equal(new List<string> { "a", "b" }, await Perform("//select", DesktopAction.GetDropdownOptions, "value"));
            await Perform("//select", DesktopAction.SetDropdownOption, "Select By Text", "Beta");
            Assert.Equal("b", await Perform("//select", DesktopAction.GetElementProperty, "value"));
        }

        [Fact]
        public async Task GetTableNamesColumnsByHeaderOrByNumberAndThrowsWithoutRows()
        {
            var named = (DataTable)await Perform("//table[@id='named']", DesktopAction.GetTable);
            // Header cells name the columns, and cell values come back as strings, so Age is "30".
            Assert.Equal(new[] { "Name", "Age" }, named.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
            Assert.Equal(new object[] { "Ann", "30" }, named.Rows[0].ItemArray);

            var plain = (DataTable)await Perform("//table[@id='plain']", DesktopAction.GetTable);
            // Without header cells the columns are numbered Column1, Column2.
            Assert.Equal(new[] { "Column1", "Column2" }, plain.Columns.Cast<DataColumn>().Select(column => column.ColumnName));

            var error = await Assert.ThrowsAsync<Exception>(() => Perform(Text, DesktopAction.GetTable));
            Assert.Equal("Unable to find table attributes inside the provided element.", error.Message);
        }

        [Fact]
        public async Task ScrollElementBringsItIntoView()
        {
            // Reads y from the region: before scrolling the paragraph sits below 2000 px, after it
            // above 1000.
            var top = (Func<Task<int>>)(async () => int.Parse(((string)await Perform("//p[@id='far']", DesktopAction.CaptureElementRegion)).Split(',')[1]));
            Assert.True(await top() > 2000);
            await Perform("//p[@id='far']", DesktopAction.ScrollElement);
            Assert.True(await top() < 1000);
        }
    }
}
