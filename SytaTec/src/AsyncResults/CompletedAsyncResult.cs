/*
 * An IAsyncResult that is finished from the moment it is built; it only carries a caller-supplied
 * state and reports completion as synchronous.
 */
using System;
using System.Xml.Serialization;
using Telvirex;
using Telvirex.TWS.GenericClass;
using System.Threading;

namespace AsyncResults
{
	internal class CompletedAsyncResult<TState> : IAsyncResult
	{
		private TState state;
		public CompletedAsyncResult( TState asyncState )
		{
			state=asyncState;
		}

		/// <summary>
		/// Returns the state in its own type, so callers need no cast from AsyncState.
		/// </summary>
		public TState GetState()
		{
			return state;
		}

		#region IAsyncResult Members

		public object AsyncState
		{
			get { return state; }
		}
		public System.Threading.WaitHandle AsyncWaitHandle
		{
			get { throw new Exception("AsyncWaitHandle"); }
		}
		public bool CompletedSynchronously
		{
			get { return true; }
		}
		public bool IsCompleted
		{
			get { return true; }
		}
		#endregion
	}
}
