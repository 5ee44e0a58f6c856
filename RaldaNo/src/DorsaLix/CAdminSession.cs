/*
 * Holds one admin login session: its token, the logged-in CAdminUser, and when it began and was
 * last active.
 */
using System;
using System.Runtime.Serialization;

namespace DorsaLix
{
	public class CAdminSession
	{
		[DataMember(EmitDefaultValue = false)]
		public string Token { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public CAdminUser AdminUser { get; set; }
		
		[DataMember(EmitDefaultValue = false)]
		public DateTime Start { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public DateTime LastActivity { get; set; }
	}
}
