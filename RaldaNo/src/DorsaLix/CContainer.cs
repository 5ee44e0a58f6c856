/*
 * Describes a container with its name, the guids of the companies it holds and its creation time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorsaLix
{
	public class CContainer
	{
		[DataMember(EmitDefaultValue = false)]
		public string Guid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Name { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public List<string> CompaniesGuid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public DateTime CreateOn { get; set; }
	}
}
