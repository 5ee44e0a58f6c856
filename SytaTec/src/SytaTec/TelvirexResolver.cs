using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Telvirex;
using Telvirex.TWS.GenericClass;

namespace SytaTec
{
	/// <summary>
	/// Maps CGenericEvent to a fixed contract name in both directions; every other type falls
	/// through to the known-type resolver.
	/// </summary>
	public class TelvirexResolver :  DataContractResolver
	{
		public override bool TryResolveType (
			Type dataContractType, 
			Type declaredType, 
			DataContractResolver knownTypeResolver, 
			out XmlDictionaryString typeName, 
			out XmlDictionaryString typeNamespace)
		{
			// The name and namespace written here must match the pair ResolveName checks, or
			// CGenericEvent will not round-trip.
			if ( dataContractType == typeof(Telvirex.TWS.GenericClass.CGenericEvent))
			{
				XmlDictionary dictionary = new XmlDictionary ();

				typeName = dictionary.Add("CGenericEvent");
				typeNamespace = dictionary.Add ("http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass");
				return true;
			}else
			{
				//we don't know about this type. Still give the resolver 
				//a chance to resolve it
				return knownTypeResolver.TryResolveType(dataContractType, declaredType, null, out typeName, out typeNamespace);
			}
		}
		
		/// <summary>
		/// Both strings must match exactly and case-sensitively; anything else, null included, goes
		/// to the known-type resolver.
		/// </summary>
		public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
		{
			if ( typeName == "CGenericEvent" && typeNamespace == "http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass")
				return typeof(Telvirex.TWS.GenericClass.CGenericEvent);
			else
				//we don't know about this type. Still give the resolver 
				//a chance to resolve it
				return knownTypeResolver.ResolveName
					(typeName, typeNamespace, declaredType, null);
		}
	}//End of class TelvirexResolver

    
    public class MyEventState
    {
        public object previousState;
        public ResolveProcedureAsyncStub asyncResolveStub;
    }
}
