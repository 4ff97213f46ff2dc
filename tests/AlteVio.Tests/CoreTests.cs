/*
 * Checks, without any form, how ConfigReader builds the menu tree and what
 * CommandFacade.ExecuteCommand answers: a true third argument gives the item's label text, false
 * gives a CallBackResult, and the fourth argument marks a hover. The conversion leaves come from
 * the specialcommandids entry in ConvertJson, not from nodes listed in the JSON. The HotKey round
 * trip and the signature from oAuthTwitter are checked with fixed inputs. The assembly attribute
 * runs tests one at a time, since tests in this assembly set static MenuController state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelteTix;
using WelteTix.Commands;
using WelteTix.Commands.Share;
using WelteTix.ConfigInterup;
using WelteTix.Settings;
using WelteTix.Shortcut;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlteVio.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Node 10 holds a condition but no children; its Weight, Area, Length and Temperature
        /// subtrees and its Default entry appear because specialcommandids names 10 as the convert
        /// node. Node 21 hangs under 20 and has show_default 0.
        /// </summary>
        const string ConvertJson = "{\"commands\":{" +
            "\"10\":{\"label\":\"Convert\",\"condition\":\"[0-9]\",\"parent\":\"0\",\"show_default\":1}," +
            "\"20\":{\"label\":\"Links\",\"parent\":\"0\",\"show_default\":1}," +
            "\"21\":{\"label\":\"Search\",\"command_function\":\"show_link\",\"parent\":\"20\",\"show_default\":0}}," +
            "\"specialcommandids\":{\"convert\":\"10\"}}";

        /// <summary>
        /// Walks down one child per label; First throws InvalidOperationException when a level has
        /// no child with that label.
        /// </summary>
        static CommandItem Find(CommandItem item, params string[] labels)
        {
            foreach (string label in labels)
            {
                item = item.Childs.First(c => c.Label == label);
            }
            return item;
        }

        /// <summary>
        /// Finds the leaf under section, then "From " + from, whose "To" parameter equals to; e.g.
        /// Weight, Kilograms, Pounds gives the Kilograms-to-Pounds leaf.
        /// </summary>
        static CommandItem Leaf(CommandItem convert, string section, string from, string to)
        {
            return Find(convert, section, "From " + from).Childs.First(c => c.Command_params["To"] == to);
        }

        /// <summary>
        /// Nodes[0] is Convert, as the first test asserts the order Convert, Links.
        /// </summary>
        static CommandItem ConvertMenu()
        {
            return new ConfigReader().LoadConfiguration(ConvertJson).Menu.Nodes[0];
        }

        [Fact]
        public void ConfigReaderBuildsTreeWithSpecialMenu()
        {
            // The Default entry comes first under Convert, and Search keeps its parent link and
            // its show_default of 0 as false.
            var menu = new ConfigReader().LoadConfiguration(ConvertJson).Menu.Nodes;

            Assert.Equal(new[] { "Convert", "Links" }, menu.Select(n => n.Label));
            Assert.Equal("Default", menu[0].Childs[0].Label);
            Assert.Contains(menu[0].Childs, c => c.Label == "Weight");
            var search = menu[1].Childs.Single();
            Assert.Same(menu[1], search.Parent);
            Assert.False(search.Show_default);
        }

        [Fact]
        public void WeightLeafConvertsAndDefaultRepeatsIt()
        {
            var convert = ConvertMenu();
            var leaf = Leaf(convert, "Weight", "Kilograms", "Pounds");

            // 12 × 2.20462262185 gives 26.4554714621853; the label call returns the bare text, the
            // click wraps it as " (…)" for insertion.
            Assert.Equal("26.4554714621853 Pounds", CommandFacade.ExecuteCommand("12 kg", leaf, true, false));
            var click = (CallBackResult)CommandFacade.ExecuteCommand("12 kg", leaf, false, false);
            Assert.Equal((int)ResultCodes.InsertText, click.Code);
            Assert.Equal(" (26.4554714621853 Pounds)", click.Text);

            var def = Find(convert, "Default");
            // "12" names no unit, so the Kilograms-to-Pounds pair that Default shows is the one
            // the leaf above ran.
            Assert.Equal("12 Kilograms = 26.4554714621853 Pounds", CommandFacade.ExecuteCommand("12", def, true, false));
            // A hover on Default answers with code 12, not the code of an insertion.
            Assert.Equal(12, ((CallBackResult)CommandFacade.ExecuteCommand("12", def, false, true)).Code);
            Assert.Equal(" (26.4554714621853 Pounds)", ((CallBackResult)CommandFacade.ExecuteCommand("12", def, false, false)).Text);
        }

        [Fact]
        public void MilesConvertToHectaresAndMillimeters()
        {
            var convert = ConvertMenu();

            // One square mile is 258.9988110336 hectares.
            Assert.Equal("258.9988110336 Hectares", CommandFacade.ExecuteCommand("1", Leaf(convert, "Area", "Square miles", "Hectares"), true, false));
            Assert.Equal("1609344.0058 Millimeters", CommandFacade.ExecuteCommand("1", Leaf(convert, "Length", "Statute Miles", "Millimeters"), true, false));
        }

        [Fact]
        public void MailLinkKeepsTheWholeText()
        {
            var item = new CommandItem();
            item.Command_function = "show_link";
            item.Urls = new Dictionary<string, ItemUrl> { { "_", new ItemUrl("mailto:?%emailquery%", "GET") } };

            // Every character of the text is kept and percent-encoded: space %20, & %26, # %23, so
            // neither & nor # splits the query in the link.
            var link = (CallBackResult)CommandFacade.ExecuteCommand("Tom & Jerry #1", item, false, false);

            Assert.Equal("mailto:?subject=Mellanix: Tom%20%26%20Jerry%20%231&body=Tom%20%26%20Jerry%20%231", link.Text);
        }

        [Fact]
        public void TemperatureLeafConverts()
        {
            var leaf = Leaf(ConvertMenu(), "Temperature", "Celsius", "Fahrenheit");

            // 100 × 9 / 5 + 32 = 212; only the start of the text is fixed here.
            var click = (CallBackResult)CommandFacade.ExecuteCommand("100", leaf, false, false);
            Assert.Equal(1, click.Code);
            Assert.StartsWith(" (212", click.Text);
        }

        [Fact]
        public void TemperatureTakesTheNumberOutOfTheText()
        {
            var leaf = Leaf(ConvertMenu(), "Temperature", "Fahrenheit", "Celsius");

            // The number is taken out of "100 F": (100 − 32) × 5 / 9 = 37.7777777777778, shown
            // with °C.
            Assert.Equal(" (37.7777777777778 °C)", ((CallBackResult)CommandFacade.ExecuteCommand("100 F", leaf, false, false)).Text);
        }

        [Fact]
        public void HotKeySurvivesSerialization()
        {
            // Serialize and Deserialize must keep the enabled flag and both keys.
            var key = HotKey.CreateInstance(true, VirtualKeys.Control, VirtualKeys.Q);

            var back = HotKey.Deserialize(key.Serialize());

            Assert.True(back.Enabled);
            Assert.Equal(VirtualKeys.Control, back.SpecialKey);
            Assert.Equal(VirtualKeys.Q, back.LetterKey);
        }

        [Fact]
        public void OAuthSignatureMatchesSpecificationExample()
        {
            string url, parameters;
            // The query of the URL goes into the parameter string, sorted before the oauth_
            // parameters, and the returned url drops it.
            var sig = new oAuthTwitter().GenerateSignature(new Uri("http://photos.example.net/photos?file=vacation.jpg&size=original"),
                "dpf43f3p2l4k3l03", "kd94hf93k423kf44", null, "nnch734d00sl2jdk", "pfkkdhi9sl3r4s00",
                "GET", "1191242096", "kllo9940pd9333jh", out url, out parameters);

            Assert.Equal("tR3+Ty81lMeYAr/Fid0kMTYa/WM=", sig);
            Assert.Equal("http://photos.example.net/photos", url);
            Assert.StartsWith("file=vacation.jpg&oauth_consumer_key=", parameters);
        }
    }
}
