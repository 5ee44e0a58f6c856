/*
 * At WSDL export time, marks each operation parameter not tagged with OptionalAttribute as
 * required (minOccurs 1) in the generated XML schema. ExportContract runs first and records, for
 * every required parameter, its operation name, namespace and body part name. ExportEndpoint then
 * finds each operation's request wrapper element in the exported schemas and sets minOccurs on the
 * matching child element. The recorded list is the only state passed between the two calls, and it
 * is cleared afterward.
 */
using System;
using System.Linq;
using System.ServiceModel.Description;
using System.Xml;
using System.Xml.Schema;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Reflection;
using System.Collections.Generic;

[AttributeUsage(AttributeTargets.Interface)]
public class RequiredParametersBehaviorAttribute : Attribute, IContractBehavior, IWsdlExportExtension
{
    /// <summary>
    /// Null means no recorded parameters are waiting for ExportEndpoint to apply.
    /// </summary>
    private List<RequiredParameter> requiredParameters;
    /// <summary>
    /// The contract behavior members are empty, so the attribute changes nothing at runtime and
    /// acts only on exported metadata.
    /// </summary>
    void IContractBehavior.AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    void IContractBehavior.ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    void IContractBehavior.ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
    {
    }
    void IContractBehavior.Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
    {
    }

    void IWsdlExportExtension.ExportContract(WsdlExporter exporter, WsdlContractConversionContext context)
    {
        // Each contract export starts a new list and drops any earlier entries.
        requiredParameters = new List<RequiredParameter>();
        foreach (OperationDescription op in context.Contract.Operations)
        {
            // Only the request message is used, because it carries the operation's input
            // parameters.
            MessageDescription msg = op.Messages.Where(m => m.Direction == MessageDirection.Input).First();
            ParameterInfo[] pars = op.SyncMethod.GetParameters();
            // Body parts are counted apart from i because out parameters are skipped. For example,
            // with (int a, out int b, int c), a maps to part 0, b is skipped and c maps to part 1.
            int part = 0;
            for (int i = 0; i < pars.Length; i++)
            {
                // Out parameters have no body part in the request message.
                if (pars[i].IsOut)
                    continue;
                // The remaining parameters are matched to body parts by position, so this relies
                // on the body parts following their order one to one.
                if (pars[i].GetCustomAttributes(typeof(OptionalAttribute), false).Length == 0)
                {
                    requiredParameters.Add(new RequiredParameter()
                    {
                        Namespace = msg.Body.Parts[part].Namespace,
                        OperationName = op.Name,
                        ParameterName = msg.Body.Parts[part].Name
                    });
                }
                // Advances for optional parameters as well, so they still use up their body part.
                part++;
            }
        }
    }

    private class RequiredParameter
    {
        public string Namespace { get; set; }
        public string OperationName { get; set; }
        public string ParameterName { get; set; }
        /// <summary>
        /// The request wrapper element carries the operation's name in the part's namespace.
        /// </summary>
        public XmlQualifiedName GetRequestWrapperElementName()
        {
            return new XmlQualifiedName(OperationName, Namespace);
        }
    }

    void IWsdlExportExtension.ExportEndpoint(WsdlExporter exporter, WsdlEndpointConversionContext context)
    {
        // With nothing recorded since the last endpoint export, no schema is changed.
        if (requiredParameters == null)
            return;

        foreach (RequiredParameter param in requiredParameters)
        {
            foreach (XmlSchema schema in exporter.GeneratedXmlSchemas.Schemas(param.Namespace))
            {
                // Goes from the wrapper element to its complex type's sequence, whose child
                // elements are the body parts.
                XmlSchemaSequence seq = ((schema.Elements[param.GetRequestWrapperElementName()] as XmlSchemaElement)
                    .ElementSchemaType as XmlSchemaComplexType).Particle as XmlSchemaSequence;
                foreach (var item in seq.Items)
                {
                    XmlSchemaElement element = item as XmlSchemaElement;
                    if (element.Name == param.ParameterName)
                    {
                        // The numeric value and its string form are both set to 1 so the exported
                        // element is written as required.
                        element.MinOccurs = 1;
                        element.MinOccursString = "1";
                        break;
                    }
                }
            }
        }
        // Cleared so that a later endpoint export changes nothing until ExportContract runs again.
        requiredParameters = null;
    }
}

/// <summary>
/// Tags a parameter so ExportContract leaves it out of the required list, keeping its generated
/// minOccurs.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public class OptionalAttribute : Attribute
{
}
