/*
 * Runs inside the separate AppDomain and forwards calls to the first exported type in the loaded
 * assembly that implements IContactsReaderGeneric. LoadAssembly must be called first; the
 * implementing instance is created once on first use and reused for SetDirectory and the
 * connection calls.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using DorsaLix;
using TWS_Interfaces;

namespace RemoteContactsLoader
{
    internal class RemoteContactsProxy : MarshalByRefObject
    {
        private Assembly assembly;
        private IContactsReaderGeneric generic;

        /// <summary>
        /// A null lease keeps this remote object alive for as long as its domain exists instead of
        /// letting it expire between calls.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void LoadAssembly(string filePath)
        {
            // Loads by the assembly name read from the file rather than from the path itself.
            this.assembly = Assembly.Load(AssemblyName.GetAssemblyName(filePath));
        }

        /// <summary>
        /// Looks up a public static method by type and method name and invokes it with the given
        /// arguments.
        /// </summary>
        public object InvokeStaticMethod(string class_name, string method_name, params object[] parameters)
        {
            Type myType = this.assembly.GetType(class_name);
            MethodInfo myMethod = myType.GetMethod(method_name, BindingFlags.Public | BindingFlags.Static);
            object ret = myMethod.Invoke(null, parameters);
            return ret;
        }

        private IContactsReaderGeneric getImplementedClass()
        {
            if (this.generic == null)
            {
                // First throws if no exported type implements the interface.
                Type typeClassToLoad = this.assembly.GetExportedTypes().First(u => typeof(IContactsReaderGeneric).IsAssignableFrom(u));
                this.generic = (IContactsReaderGeneric)Activator.CreateInstance(typeClassToLoad);
            }
            return generic;
        }

        public void ForwardSetDirectory(CDirectory directory)
        {
            var obj = getImplementedClass();
            obj.SetDirectory(directory);
        }

        public string GetPublicConnection()
        {
            var obj = getImplementedClass();
            string json = obj.ConnectPublic();
            return json;
        }

        public string GetPrivateConnection(string ownerGuid, string username, string emailvalue)
        {
            var obj = getImplementedClass();
            string json = obj.ConnectPrivate(ownerGuid, username, emailvalue);
            return json;
        }
    }
}
