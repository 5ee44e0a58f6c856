using System;
using System.Collections.Generic;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    /// <summary>
    /// Parameters and their values at install, domain, group and user level, optionally scoped to
    /// one application.
    /// </summary>
    public interface IParametersController
    {
        /// <summary>
        /// Gets all the system's available parameters
        /// </summary>
        /// <returns>List of all parameters that could be used in the server.</returns>
        /// <example>
        /// <code>
        /// var param = controller.GetAll()[0];
        /// Console.Writeln(param.Name);            // param name
        /// Console.Writeln(param.Label);           // veritable label to display on interface
        /// Console.Writeln(param.Value);           // default value for this patameter
        /// Console.Writeln(param.Description);    // description of this patameter for information on interface
        /// Console.Writeln(param.Category);        // category of this patameter for information on interface (interface category)
        /// Console.Writeln(param.SubCategory);     // sub category of this patameter for information on interface (in interface category tabs)
        /// </code>
        /// </example>
        CParameter[] GetAll();

        /// <summary>
        /// Parameters of one application, given by its short name.
        /// </summary>
        CParameter[] GetByApplication(string applicationShortName);
        /// <summary>
        /// Values set for a parameter on specific targets inside a domain.
        /// </summary>
        CTargetedParameter[] GetTargetedParametersByParameter(string guidParameter, string guidDomain);
        /// <summary>
        /// Saves a parameter, specialy with its description and its label.
        /// This will only be used on the interface.
        /// </summary>
        /// <param name="parameter">parameter to save</param>
        CResult<CParameter> Save(CParameter parameter);
        /// <summary>
        /// Saves a value for one target, not the parameter definition itself.
        /// </summary>
        CResult<CTargetedParameter> SaveTargetedParameter(CTargetedParameter targetedParameter);
        CResult Delete(string[] guidsParameters);
        CResult DeleteTargetedParameters(string[] guidsTargetedParameters);
        /// <summary>
        /// Gets all the system parameters and the user related values
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        CMiniParameter[] GetParametersByUser(string guidToken);
        /// <summary>
        /// The version selects which set of parameters is returned.
        /// </summary>
        CMiniParameter[] GetParametersByUser(string guidToken, ESystemVersion Version);
        /// <summary>
        /// Saves all the patamters for a user
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="miniParameters"></param>
        /// <returns></returns>
        int SetParametersForUser(string guidToken, CMiniParameter[] miniParameters);
        /// <summary>
        /// Reads a setting by category and name. The default is returned when the setting is
        /// absent.
        /// </summary>
        T GetSettingValue<T>(string category, string name, T defaultValue);
        string GetSettingValue(string category, string name, string defaultValue);
        /// <summary>
        /// Domain value of a parameter for one application, falling back to the given default.
        /// </summary>
        string GetParameterValueByDomain(string guidDomain, string guidApplication, string name, string defaultValue);

        /// <summary>
        /// Gets the default value for a parameter.
        /// </summary>
        /// <param name="parameterName">name of the parameter.</param>
        /// <returns>The default vlaue of the parameter.</returns>
        string GetDefaultValue(string parameterName);

        /// <summary>
        /// Gets the value of a parameter.
        /// The method is checking on the DB for a value for the user "guidUser".
        /// If there is no value saved for this user, the default value for this parameter is returned.
        /// </summary>
        /// <param name="parameterName">name of the parameter.</param>
        /// <param name="defaultValue">default value of the parameter. Is used if there is no value stored for the current user.</param>
        /// <param name="guidUserOrDomain">object which contains value for this parameter.</param>
        /// <returns>Returnr a value for the parameter depending on wherther the parameter has a custom value for the current user or not.</returns>
        string GetValue(string parameterName, string defaultValue, string guidUserOrDomain = null, string applicationShortName = null);
        /// <summary>
        /// Typed form of GetValue, with the default value's type as the return type.
        /// </summary>
        T GetValue<T>(string parameterName, T defaultValue = default(T), string guidUserOrDomain = null, string applicationShortName = null);
        /// <summary>
        /// Same, choosing whether a cached value may be returned (036 passes false).
        /// </summary>
        T GetValue<T>(string parameterName, T defaultValue, string guidUserOrDomain, string applicationShortName, bool useCache);

        /// <summary>
        /// Install-level value. The domain, user and group setters below apply at narrower levels.
        /// </summary>
        void SetValueForInstall(string parameterName, string value, string applicationShortName = null);
        void SetValueForInstall<T>(string parameterName, T value, string applicationShortName = null);
        void SetValueForDomain(string parameterName, string guidDomain, string value, string applicationShortName = null);
        void SetValueForDomain<T>(string parameterName, string guidDomain, T value, string applicationShortName = null);
        void SetValueForUser(string parameterName, string guidUser, string value, string applicationShortName = null);
        void SetValueForUser<T>(string parameterName, string guidUser, T value, string applicationShortName = null);
        void SetValueForGroup(string parameterName, string guidGroup, string value, string applicationShortName = null);
        /// <summary>
        /// Writes one parameter value for a parameters group.
        /// </summary>
        void SetValueForParametersGroup(string guidGroup, CMiniParameter miniParameter);
        void SetValueForGroup<T>(string parameterName, string guidGroup, T value, string applicationShortName = null);
        /// <summary>
        /// Batch form of SetValueForParametersGroup.
        /// </summary>
        void SetValuesForGroup(string guidGroup, CMiniParameter[] miniParameters);
        /// <summary>
        /// Parameter value as it applies to the given target within the domain.
        /// </summary>
        CMiniParameter GetParameter(string parameterName, string guidWho, string guidDomain);
        /// <summary>
        /// The int returned comes from saving the user's value.
        /// </summary>
        int SetParameter(string guidUser, CMiniParameter miniParameter);
    }
}
