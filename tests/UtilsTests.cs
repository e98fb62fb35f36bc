/*
 * Checks CmdLineArgs and StringUtils from the shared utilities library. Process wires a
 * CmdLineArgs to an owner object, collects each CmdLineArgsMessage text and runs ProcessArgs. The
 * owner is a MainForm made without running its constructor, and its switch properties are read
 * afterwards. The splitting test covers quoting, and the strip helpers are checked at their edges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using dalvitia.elaunch.ui;
using dalvitia.ncommons.utils;
using Xunit;

namespace dalvitia.elaunch.tests
{
    /// <summary>
    /// The utilities library: the program's command line and argument splitting.
    /// </summary>
    public class UtilsTests
    {
        private static List<string> Process(object owner, params string[] args)
        {
            List<string> messages = new List<string>();
            CmdLineArgs cmdLine = new CmdLineArgs(owner);
            // The list keeps the messages in the order they are raised.
            cmdLine.CmdLineArgsMessage += (sender, e) => messages.Add(((CmdLineEventArgs) e).Message);
            cmdLine.ProcessArgs(args);
            return messages;
        }

        [Fact]
        public void TheProgramsSwitchesAreReadIntoMainForm()
        {
            // MainForm's constructor acts on the switches at once; its switch properties alone are used.
            MainForm form = (MainForm) FormatterServices.GetUninitializedObject(typeof(MainForm));

            // "/c:Work Main" reaches ProcessArgs as one argument, so the value keeps its space; no
            // messages means every switch was accepted.
            Assert.Empty(Process(form, "elaunch.exe", "/c:Work Main", "/r"));

            Assert.Equal("Work Main", form.CmdLineConfigName);
            Assert.True(form.CmdLineRegister);
            // A switch that is not given stays false.
            Assert.False(form.CmdLineUnregister);
        }

        [Fact]
        public void HelpAndUnknownSwitchesGiveTheUsage()
        {
            MainForm form = (MainForm) FormatterServices.GetUninitializedObject(typeof(MainForm));

            List<string> messages = Process(form, "elaunch.exe", "/?", "/x");

            // "/?" and "/x" each produce their own message; the second puts the unrecognized
            // switch name before the usage text.
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("Usage: elaunch\n", messages[0]);
            Assert.Contains("/c:value\t Launch the specified configuration", messages[0]);
            Assert.StartsWith("Unrecognized command line switch: x\nUsage: elaunch", messages[1]);

            // A value switch given no value, and a plain switch given one, are usage errors too.
            messages = Process(form, "elaunch.exe", "/c", "/r:yes");
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("Unrecognized command line switch: c\n", messages[0]);
            Assert.StartsWith("Unrecognized command line switch: r\n", messages[1]);
        }

        [Fact]
        public void ParseArgsSplitsOnWhitespaceAndKeepsQuotedText()
        {
            // Leading spaces are skipped, double quotes group text and are dropped, single quotes
            // inside them are kept, and '' alone yields an empty argument.
            Assert.Equal(new object[] { "-vm", "C:\\Program Files\\java.exe", "'x'", "" },
                         new ArrayList(StringUtils.ParseArgs("  -vm \"C:\\Program Files\\java.exe\" \"'x'\" ''")).ToArray());
            // A quote inside a word does not start a quoted group, so the space still splits and
            // both quotes remain.
            Assert.Equal(new object[] { "ab\"c", "d\"" }, new ArrayList(StringUtils.ParseArgs("ab\"c d\"")).ToArray());
            // StripLeft with 1 removes the leading dash; StripRight with 0 removes nothing.
            Assert.Equal("Xms", StringUtils.StripRight(StringUtils.StripLeft("-Xms", 1), 0));
            // Stripping more characters than the string holds gives an empty string, not an
            // exception.
            Assert.Equal("", StringUtils.StripRight("ab", 5));
        }
    }
}
