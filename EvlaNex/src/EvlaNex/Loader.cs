/*
 * A MarshalByRefObject that loads a reader assembly from a file path and forwards calls into it
 * across a remoting boundary. LoadAssembly must be called first, because every other method uses
 * _assembly.
 */
using System;
using System.Linq;
using System.Reflection;
using DorsaLix;
using TWS_Interfaces;

namespace EvlaNex
{
    class Loader : MarshalByRefObject
    {
        private Assembly _assembly;

        private IContactsReaderGeneric _contactsReaderGeneric;

        /// <summary>
        /// Returning null gives the remote proxy an unlimited lease, so it never expires.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void LoadAssembly(string path)
        {
            _assembly = Assembly.Load(AssemblyName.GetAssemblyName(path));
        }

        /// <summary>
        /// Only public static methods are found; a wrong type or method name surfaces as a
        /// NullReferenceException.
        /// </summary>
        public object ExecuteStaticMethod(string typeName, string methodName, params object[] parameters)
        {
            Type type = _assembly.GetType(typeName);
            var method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);

            return method.Invoke(null, parameters);
        }

        /// <summary>
        /// Creates the first exported type assignable to IContactsReaderGeneric through its
        /// parameterless constructor, once, and caches it; First throws if no such type exists.
        /// </summary>
        private IContactsReaderGeneric getGenericReader()
        {
            if (_contactsReaderGeneric == null)
            {
                var type = _assembly
                    .GetExportedTypes()
                    .First(u => typeof(IContactsReaderGeneric).IsAssignableFrom(u));

                _contactsReaderGeneric = (IContactsReaderGeneric)Activator.CreateInstance(type);
            }

            return _contactsReaderGeneric;
        }

        public void SetDirectory(CDirectory directory)
        {
            getGenericReader().SetDirectory(directory);
        }

        public string ConnectPublic()
        {
            return getGenericReader().ConnectPublic();
        }

        public string ConnectPrivate(string userGuid, string username, string email)
        {
            return getGenericReader().ConnectPrivate(userGuid, username, email);
        }
    }
}
