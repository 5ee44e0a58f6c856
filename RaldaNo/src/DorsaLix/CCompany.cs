/*
 * Describes a company: its guid, name, server, the container it belongs to and when it was
 * created.
 */
using System;
using System.Runtime.Serialization;

namespace DorsaLix
{
	public class CCompany
	{
		[DataMember(EmitDefaultValue = false)]
		public string Guid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Name { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string TwsServer { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string ContainerGuid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public DateTime CreateOn { get; set; }
	}
}
