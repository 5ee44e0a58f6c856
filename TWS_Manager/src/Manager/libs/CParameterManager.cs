/*
 * Copies name/value parameters onto the shared CParameters.Instance singleton by reflection, and
 * saves one changed parameter both remotely and locally. SetParameters first matches each entry to
 * a property of the same name, converts its text to the property's generic argument and wraps it
 * in a new property instance. It then gives default instances to wrapper properties that got no
 * match, and finally rebuilds the two queue lists from entries with the queue prefixes.
 * SaveMiniParameter sends a parameter to the web service and then replaces the cached copy in the
 * first stored user record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.LocalDatabase;
using BrideNor;

namespace TWS_Manager.Manager.libs {
    public class CParameterManager {
        internal CParameterManager() { }

        public CParameters SetParameters( ICollection<CMiniParameter> miniParameters ) {
            try {
                // Entries whose names contain a key skip the main loop and go to the list rebuild
                // at the end; seeding configuredNames with the keys keeps the default pass from
                // resetting those properties.
                var keys = new string[] { "QueueForwardNumber", "QueueOptions" };
                PropertyInfo[] parametersProperties = typeof(CParameters).GetProperties();

                var configuredNames = new List<string>(keys);
                // The sort is stable, so with duplicate names the later entry sets the property
                // again and wins.
                foreach (CMiniParameter miniParameter in miniParameters.OrderBy(u => u.Name)) {
                    if (keys.Any(u => miniParameter.Name.Contains(u)))
                        continue;
                    if (parametersProperties.Any( u => u.Name == miniParameter.Name )) {
                        PropertyInfo prop = CParameters.Instance.GetType().GetProperty( miniParameter.Name );
                        // This sits outside the inner try: a matching property without a generic
                        // argument throws here, and only the outer handler catches it, so the
                        // defaults and queue lists are not applied.
                        Type generic = prop.PropertyType.GetGenericArguments()[ 0 ];
                        try {
                            object value;
                            // A null Value makes Enum.Parse throw, so an enum property falls
                            // through to the default in the catch.
                            if (generic.IsEnum)
                                value = Enum.Parse( generic, miniParameter.Value );
                            else
                                value = Convert.ChangeType( miniParameter.Value ?? generic.GetDefaultValue(), generic );

                            // The property type needs a constructor taking (CMiniParameter,
                            // value); if it has none, the catch below runs.
                            object instance = Activator.CreateInstance( prop.PropertyType, miniParameter, value );
                            prop.SetValue( CParameters.Instance, instance );
                            configuredNames.Add(miniParameter.Name);
                            CLogger.Info( $"Set Parameter {miniParameter.Name} = {miniParameter.Value}" );
                        }
                        catch (Exception ) {
                            // The name is not added to configuredNames, so the default pass later
                            // replaces this instance with one built from a bare-name
                            // CMiniParameter and logs "no correspondence".
                            prop.SetValue( CParameters.Instance, Activator.CreateInstance( prop.PropertyType, miniParameter, Convert.ChangeType( generic.GetDefaultValue(), generic ) ) ) ;
                            CLogger.Warn( $"Set Parameter {miniParameter.Name} : Cast Error - set default value = {prop.PropertyType.GetDefaultValue()}" );
                        }
                    }
                    else {
                        CLogger.Warn( $"Parameter not found : {miniParameter.Name}" );
                    }
                }

                try {
                    // Only properties whose type name starts with CMiniParameter get defaults, and
                    // only if no entry set them.
                    var parametersToSet = CParameters.Instance.GetType().GetProperties().Where(u => u.PropertyType.Name.StartsWith("CMiniParameter") && !configuredNames.Contains(u.Name)).ToArray();
                    foreach (var propertyInfo in parametersToSet) {
                        try {
                            Type generic = propertyInfo.PropertyType.GetGenericArguments()[ 0 ];
                            // Only Name is filled; the other fields of the new CMiniParameter keep
                            // their initial values.
                            var miniParameter = new CMiniParameter() { Name = propertyInfo.Name };
                            object instance = Activator.CreateInstance( propertyInfo.PropertyType, miniParameter, generic.GetDefaultValue() );
                            propertyInfo.SetValue( CParameters.Instance, instance );
                            CLogger.Warn( $"Parameter no correspondence : {miniParameter.Name}" );
                        }
                        catch (Exception e){
                            CLogger.Error( e );
                        }
                    }
                } catch (Exception e ){
                    CLogger.Error( e );
                }

                // These collections are cleared before filling, so only the entries from the
                // latest call are kept.
                CParameters.Instance.QueueForwardNumbers.Clear();
                // The raw string Value is kept without conversion, in input order; for example
                // "QueueForwardNumber1" and "QueueForwardNumber2" give two list entries.
                foreach (CMiniParameter miniParameter in miniParameters.Where( u => u.Name.StartsWith( "QueueForwardNumber" ) ) ) {
                    CParameters.Instance.QueueForwardNumbers.Add(new CMiniParameterExt<string>( miniParameter, miniParameter.Value ) );
                        CLogger.Info( $"Set Parameter {miniParameter.Name} = {miniParameter.Value}" );
                }
                
                CParameters.Instance.QueueOptions.Clear();
                foreach (CMiniParameter miniParameter in miniParameters.Where( u => u.Name.StartsWith( "QueueOptions" ) ) ) {
                    CParameters.Instance.QueueOptions.Add( new CMiniParameterExt<string>( miniParameter, miniParameter.Value ) );
                    CLogger.Info( $"Set Parameter {miniParameter.Name} = {miniParameter.Value}" );
                }
            }
            catch ( Exception e) {
                CLogger.Error( e );
            }
            // The singleton is returned even after a caught error, so callers may get partly
            // updated state.
            return CParameters.Instance;
        }

        public async Task<CResult> SaveMiniParameter(string guidToken, CMiniParameter parameter) {
            try {
                // The remote result is returned whatever happens to the local cache; a local
                // failure is only logged.
                var result = await CWebServicesManager.Instance.User.TWS_SetMiniParameterAsync( guidToken, parameter );
                try {
                    CUserDb userDb = CTwsManager.DbLiteManager.GetFirst<CUserDb>();
                    if (userDb != null) {
                        // Removing the first match and then appending keeps one entry per name,
                        // which now sits at the end of the list.
                        var p = userDb.UserProfile.Parameters.FirstOrDefault( u => u.Name == parameter.Name );
                        if ( p != null) 
                            userDb.UserProfile.Parameters.Remove( p );
                        userDb.UserProfile.Parameters.Add( parameter );
                        CTwsManager.DbLiteManager.Save( userDb );
                    }
                }
                catch (Exception e) {
                    CLogger.Error( e );
                }
                return result;
            }
            catch ( Exception e ) {
                CLogger.Error( e );
                // A failed remote call comes back as a CResult that carries the message and is not
                // thrown.
                return new CResult() {ErrorMessage = e.Message};
            }
        }
    }
}
