/*
 * Exercises the program's registry side against the Mono registry that Sandbox redirects into its
 * folder. One test registers and unregisters through MainForm's private static methods and checks
 * the CLSID and folder context-menu keys. Another checks the marshalled sizes and offsets of the
 * shell structures the menu handler exchanges. The last seeds JavaSoft keys and reads the VM list
 * back.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using dalvitia.elaunch.shell;
using dalvitia.elaunch.ui;
using dalvitia.elaunch.utils;
using Microsoft.Win32;
using Xunit;

namespace dalvitia.elaunch.tests
{
    /// <summary>
    /// The registry and shell side of the program: the Explorer menu's registration and structures,
    /// and the Java VM list.
    /// </summary>
    public class ShellTests
    {
        private static void CallMainForm(string method)
        {
            // Looks the method up as non-public and static, and calls it with no arguments.
            typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        private static bool KeyExists(string path)
        {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(path);
            if (key != null)
            {
                // The key is closed at once, because only whether it opened matters.
                key.Close();
            }
            return key != null;
        }

        [Fact]
        public void RegisteringAddsTheFolderMenuHandlerAndUnregisteringRemovesIt()
        {
            Sandbox.EmptyConfigs();
            // The "B" format gives the GUID in braces, upper-cased to match the key name.
            string clsid = @"CLSID\" + typeof(dalvitia.elaunch.shell.Menu).GUID.ToString("B").ToUpperInvariant();

            CallMainForm("RegisterApp");
            Assert.True(dalvitia.elaunch.shell.Menu.IsRegistered());
            Assert.True(KeyExists(clsid + @"\InprocServer32"));
            // The handler key's default value, read with a null name, holds the same CLSID.
            Assert.Equal(typeof(dalvitia.elaunch.shell.Menu).GUID.ToString("B").ToUpperInvariant(),
                         Registry.ClassesRoot.OpenSubKey(@"Directory\shellex\ContextMenuHandlers\eLaunch").GetValue(null));

            CallMainForm("UnregisterApp");
            Assert.False(dalvitia.elaunch.shell.Menu.IsRegistered());
            // Unregistering removes the whole CLSID key, not only InprocServer32.
            Assert.False(KeyExists(clsid));
        }

        [Fact]
        public void TheFolderMenusDataStructuresHoldPointerSizedHandles()
        {
            // What Menu.Initialize hands to the shell's data object and gets back from it.
            Assert.Equal(3 * IntPtr.Size, Marshal.SizeOf(typeof(STGMEDIUM)));
            // A 2-byte format field padded to pointer size, then the target-device pointer, puts
            // dwAspect at 16 on 64-bit and 8 on 32-bit.
            Assert.Equal(2 * IntPtr.Size, Marshal.OffsetOf(typeof(FORMATETC), "dwAspect").ToInt32());
            // What Menu.InvokeCommand reads the chosen command from.
            Assert.Equal(8 + IntPtr.Size, Marshal.OffsetOf(typeof(INVOKECOMMANDINFO), "verb").ToInt32());
        }

        [Fact]
        public void TheJavaVmListComesFromTheRegistry()
        {
            string home = Sandbox.Dir;
            // Version 1.8 of both the runtime and the development kit points at the same home, so
            // the expected list holds that home once.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JavaSoft\Java Runtime Environment\1.8");
            key.SetValue("JavaHome", home);
            key.Close();
            key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JavaSoft\Java Development Kit\1.8");
            key.SetValue("JavaHome", home);
            key.Close();
            // Version 9 points at a folder that does not exist, and must be left out.
            key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JavaSoft\Java Runtime Environment\9");
            key.SetValue("JavaHome", home + "-missing");
            key.Close();
            // Versions left behind without a JavaHome are passed over.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JavaSoft\Java Runtime Environment\10").Close();
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JavaSoft\Java Development Kit\10").Close();
            // Found under MONO_IOMAP=all as bin/javaw.exe, and without it as a name holding backslashes.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(home, "bin"));
            string javaw = home + @"\bin\javaw.exe";
            System.IO.File.WriteAllText(javaw, "");

            IList vms = JavaInfo.VM;

            // Exactly one entry is expected: the javaw.exe under the shared home.
            Assert.Equal(new[] { javaw }, new ArrayList(vms).ToArray());
        }
    }
}
