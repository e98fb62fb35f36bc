// Stand-in for System.Runtime.InteropServices.RegistrationServices, which Mono leaves
// unimplemented. It does what COM registration of a .NET assembly does in the registry: for each
// COM-visible class with a Guid it writes HKCR\CLSID\{guid} (with InprocServer32 naming the
// runtime, the class and the assembly) and calls the class's [ComRegisterFunction];
// unregistering calls [ComUnregisterFunction] and removes the CLSID key. It is compiled into the
// launcher where it is not built on Windows, so that the compiler takes it over mscorlib's class.
using System.Collections;
using System.Reflection;
using Microsoft.Win32;

namespace System.Runtime.InteropServices {
    /// <summary>
    /// Registers and unregisters an assembly's COM classes.
    /// </summary>
    public class RegistrationServices {
        /// <summary>
        /// Registers the COM classes of the assembly; true when there was one to register.
        /// </summary>
        public virtual bool RegisterAssembly(Assembly assembly, AssemblyRegistrationFlags flags) {
            Type[] types = GetComClasses(assembly);
            foreach (Type type in types) {
                RegistryKey clsid = Registry.ClassesRoot.CreateSubKey(ClsidKey(type));
                clsid.SetValue(null, type.FullName);
                RegistryKey server = clsid.CreateSubKey("InprocServer32");
                server.SetValue(null, "mscoree.dll");
                server.SetValue("ThreadingModel", "Both");
                server.SetValue("Class", type.FullName);
                server.SetValue("Assembly", assembly.FullName);
                server.SetValue("RuntimeVersion", assembly.ImageRuntimeVersion);
                if ((flags & AssemblyRegistrationFlags.SetCodeBase) != 0) {
                    server.SetValue("CodeBase", assembly.CodeBase);
                }
                server.Close();
                clsid.Close();
                CallUserFunction(type, typeof(ComRegisterFunctionAttribute));
            }
            return types.Length > 0;
        }

        /// <summary>
        /// Unregisters the COM classes of the assembly; true when there was one to unregister.
        /// </summary>
        public virtual bool UnregisterAssembly(Assembly assembly) {
            Type[] types = GetComClasses(assembly);
            foreach (Type type in types) {
                CallUserFunction(type, typeof(ComUnregisterFunctionAttribute));
                Registry.ClassesRoot.DeleteSubKeyTree(ClsidKey(type), false);
            }
            return types.Length > 0;
        }

        /// <summary>
        /// The public, creatable classes that COM sees and that carry a Guid.
        /// </summary>
        private static Type[] GetComClasses(Assembly assembly) {
            ComVisibleAttribute assemblyVisible =
                (ComVisibleAttribute) Attribute.GetCustomAttribute(assembly, typeof(ComVisibleAttribute));
            bool visibleByDefault = assemblyVisible == null || assemblyVisible.Value;
            ArrayList classes = new ArrayList();
            foreach (Type type in assembly.GetTypes()) {
                if (!type.IsClass || !type.IsPublic || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) {
                    continue;
                }
                ComVisibleAttribute visible =
                    (ComVisibleAttribute) Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute), false);
                if ((visible == null ? visibleByDefault : visible.Value) && type.IsDefined(typeof(GuidAttribute), false)) {
                    classes.Add(type);
                }
            }
            return (Type[]) classes.ToArray(typeof(Type));
        }

        private static string ClsidKey(Type type) {
            return @"CLSID\" + type.GUID.ToString("B").ToUpperInvariant();
        }

        /// <summary>
        /// Calls the class's static method marked with the attribute, handing it the class.
        /// </summary>
        private static void CallUserFunction(Type type, Type attribute) {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (method.IsDefined(attribute, false)) {
                    method.Invoke(null, new object[] { type });
                }
            }
        }
    }
}
