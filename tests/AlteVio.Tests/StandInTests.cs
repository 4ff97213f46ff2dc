/*
 * Runs menu commands built from a small inline JSON menu against a local test server, which acts
 * as the HTTP proxy, and against an opener that appends each opened target as a line to the file
 * named by XDG_OPEN_LOG. Load parses the menu and hands it to MenuController, whose static
 * Configuration later lookups read, and each test picks a top-level node by index. Opened counts
 * log lines before an action, and LastOpened polls until that count changes, so the assertions
 * read the line the action wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using WelteTix;
using WelteTix.Menu;
using WelteTix.Settings;
using Xunit;

namespace AlteVio.Tests
{
    /// <summary>
    /// The commands against the stand-ins of stubs/run: its server as the HTTP proxy and its
    /// xdg-open, which logs to XDG_OPEN_LOG.
    /// </summary>
    public class StandInTests
    {
        /// <summary>
        /// Node order fixes the indices the tests use: 0 Convert, 1 Translate, 2 Share price, 3
        /// Call; specialcommandids ties the convert and translate roles to the ids of the first two
        /// nodes.
        /// </summary>
        const string Menu = "{\"commands\": {" +
            "\"1\": {\"label\": \"Convert\", \"condition\": \"[0-9]\"}," +
            "\"2\": {\"label\": \"Translate\"}," +
            "\"3\": {\"label\": \"Share price\", \"command_function\": \"share_price\"}," +
            "\"4\": {\"label\": \"Call\", \"command_function\": \"skype\"}}," +
            "\"specialcommandids\": {\"convert\": \"1\", \"translate\": \"2\"}}";

        /// <summary>
        /// BuildMenu must run before anything reads MenuController.Configuration. The Currency and
        /// English to subtrees the tests walk do not appear in Menu itself, so they are filled in
        /// while loading or building.
        /// </summary>
        static List<CommandItem> Load()
        {
            Configuration config = new ConfigReader().LoadConfiguration(Menu);
            MenuController.BuildMenu(config);
            return config.Menu.Nodes;
        }

        /// <summary>
        /// Waits at most 50 × 100 ms, about five seconds, for the log to grow past before, then
        /// returns its last line. On timeout it still reads the log, which throws if the file was
        /// never created.
        /// </summary>
        static string LastOpened(int before)
        {
            for (int i = 0; i < 50 && Opened() == before; i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllLines(Environment.GetEnvironmentVariable("XDG_OPEN_LOG")).Last();
        }

        /// <summary>
        /// A missing log counts as zero lines, so the very first open in a run is still detected.
        /// </summary>
        static int Opened()
        {
            string log = Environment.GetEnvironmentVariable("XDG_OPEN_LOG");
            return File.Exists(log) ? File.ReadAllLines(log).Length : 0;
        }

        [Fact]
        public void CurrencyConvertsWithTheReadRates()
        {
            CommandItem convert = Load()[0];
            // The rates arrive after loading, so this waits up to about five seconds for an EUR
            // entry before converting.
            for (int i = 0; i < 50 && !MenuController.Configuration.CurrenciesExchangeRate.ContainsKey("EUR"); i++)
            {
                Thread.Sleep(100);
            }
            CommandItem leaf = convert.Childs.First(c => c.Label == "Currency").Childs.First(c => c.Label == "From U.S. Dollar")
                .Childs.First(c => c.Command_params["To"] == "Euro");

            // The expected text follows from the rate the server supplies: the input 10 in U.S.
            // dollars becomes €7.88.
            Assert.Equal("€7.88 (EUR)", CommandFacade.ExecuteCommand("10", leaf, true, false));
        }

        [Fact]
        public void TranslationComesFromTheServer()
        {
            CommandItem leaf = Load()[1].Childs.First(c => c.Label == "English to").Childs.First(c => c.Label == "French");

            // Called with these flags, the translation comes back as a CallBackResult that carries
            // the Translate code and the translated text.
            CallBackResult hover = (CallBackResult)CommandFacade.ExecuteCommand("Hello world", leaf, false, true);

            Assert.Equal((int)ResultCodes.Translate, hover.Code);
            Assert.Equal("Bonjour monde", hover.Text);
        }

        [Fact]
        public void SharePriceListsCompaniesAndOpensQuote()
        {
            CommandItem sharePrice = Load()[2];
            List<ToolStripMenuItem> companies = (List<ToolStripMenuItem>)CommandFacade.ExecuteCommand("Micro", sharePrice, false, false);
            Assert.Equal(new[] { "Microsoft Corporation:25.80", "Micron Technology Inc.:9.75" }, companies.Select(c => c.Text));

            CallBackResult link = null;
            // The click reports the quote link through MenuController.CallBack. The subscriber is
            // removed again so later callbacks do not write into this local.
            CallBackInvokeDelegate subscriber = r => link = r;
            MenuController.CallBack += subscriber;
            companies[0].PerformClick();
            MenuController.CallBack -= subscriber;
            Assert.Equal("http://sg.finance.yahoo.com/q?s=MSFT", link.Text);

            int before = Opened();
            new BrowserThreadChecker().Run(CommandContainer.SW_SHOWMAXIMIZED, 0, 0, link.Text, 0, 0);
            Assert.Equal(link.Text, LastOpened(before));
        }

        [Fact]
        public void CallReachesTheOpener()
        {
            CommandItem call = Load()[3];
            int before = Opened();

            CommandFacade.ExecuteCommand("+1 555 0100", call, false, false);

            Assert.Equal("callto:+1 555 0100", LastOpened(before));
        }

        [Fact]
        public void ServerDownLeavesMenuWithoutAnswer()
        {
            Load();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
            try
            {
                using (ContextMenuStrip strip = new ContextMenuStrip())
                {
                    // The items are placed in a shown strip, so the click runs as it would in the
                    // live menu.
                    strip.Items.AddRange(MenuController.GetMenu("Micro").OfType<ToolStripItem>().ToArray());
                    strip.Show(0, 0);
                    HyperwordMenuItem sharePrice = strip.Items.OfType<HyperwordMenuItem>().First(i => i.Text == "Share price");

                    sharePrice.PerformClick();

                    // With no answer from the server, the click adds no submenu items.
                    Assert.Empty(sharePrice.DropDownItems);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
