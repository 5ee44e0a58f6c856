using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_UpdateController
{
	/// <summary>
	/// Update notices: actions subscribed to an EUpdateWhat are called with the notice's
	/// parameter (a guid, or null for "everything") when it is signalled. Each notice is written
	/// to the update log (CUpdate); once something is subscribed, the log is read every few
	/// seconds and the notices other processes (the web services host, the event server...)
	/// wrote there are called here too.
	/// </summary>
	public class CUpdateController : IUpdateController
	{
		private static readonly TimeSpan POLLING_TIME = TimeSpan.FromSeconds(5);
		/// <summary>
		/// Each polling reads again this much before the last entry seen, for entries whose
		/// time (kept to the millisecond) or writing came a little late.
		/// </summary>
		private static readonly TimeSpan POLLING_OVERLAP = TimeSpan.FromSeconds(2);

		private readonly Dictionary<EUpdateWhat, List<Action<string>>> _subscribers;
		/// <summary>
		/// Log entries already handled (written by this controller, or called), by guid with their
		/// time, so that the overlapping pollings call each entry once and never the ones this
		/// controller wrote.
		/// </summary>
		private readonly Dictionary<string, DateTime> _handledUpdates;
		private Timer _pollingTimer;
		private DateTime _lastPolling;

		public CUpdateController()
		{
			_subscribers = new Dictionary<EUpdateWhat, List<Action<string>>>();
			_handledUpdates = new Dictionary<string, DateTime>();
		}

		public void Subscribe(EUpdateWhat what, Action<string> action)
		{
			lock (_subscribers)
			{
				List<Action<string>> actions;
				if (!_subscribers.TryGetValue(what, out actions))
				{
					actions = new List<Action<string>>();
					_subscribers.Add(what, actions);
				}
				actions.Add(action);
				if (_pollingTimer == null)
				{
					_lastPolling = DateTime.UtcNow;
					_pollingTimer = new Timer(poll, null, POLLING_TIME, POLLING_TIME);
				}
			}
		}

		public void SignalUpdate(EUpdateWhat what)
		{
			SignalUpdate(what, null, true);
		}

		public void SignalUpdate(EUpdateWhat what, string parameter, bool trigger = true)
		{
			try
			{
				CUpdate update = new CUpdate { Guid = Guid.NewGuid().ToString(), What = what.ToString(), When = DateTime.UtcNow, Parameter = parameter };
				if (_pollingTimer != null)
				{
					lock (_handledUpdates)
					{
						_handledUpdates[update.Guid] = update.When;
					}
				}
				CContext.Database.Save(update);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
			if (trigger)
			{
				trig(what, parameter);
			}
		}

		public void SignalUpdate(EUpdateWhat what, string[] parameters)
		{
			foreach (string parameter in parameters)
			{
				SignalUpdate(what, parameter, true);
			}
		}

		/// <summary>
		/// Calls the subscribers for the log entries others wrote since the last polling.
		/// </summary>
		private void poll(object state)
		{
			if (!Monitor.TryEnter(_pollingTimer))
			{
				return;
			}
			try
			{
				DateTime since = _lastPolling - POLLING_OVERLAP;
				CUpdate[] updates = CContext.Database.Queryable<CUpdate>().Where(u => u.When > since).ToArray().OrderBy(u => u.When).ToArray();
				foreach (CUpdate update in updates)
				{
					if (update.When > _lastPolling)
					{
						_lastPolling = update.When;
					}
					bool handled;
					lock (_handledUpdates)
					{
						handled = _handledUpdates.ContainsKey(update.Guid);
						_handledUpdates[update.Guid] = update.When;
					}
					EUpdateWhat what;
					if (!handled && Enum.TryParse(update.What, out what))
					{
						trig(what, update.Parameter);
					}
				}
				lock (_handledUpdates)
				{
					// Entries before the next polling's window are not read again.
					DateTime forgotten = _lastPolling - POLLING_OVERLAP;
					foreach (string guid in _handledUpdates.Where(h => h.Value < forgotten).Select(h => h.Key).ToArray())
					{
						_handledUpdates.Remove(guid);
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
			finally
			{
				Monitor.Exit(_pollingTimer);
			}
		}

		/// <summary>
		/// Calls every action subscribed to what; one failing action does not stop the others.
		/// </summary>
		private void trig(EUpdateWhat what, string parameter)
		{
			Action<string>[] actions;
			lock (_subscribers)
			{
				List<Action<string>> subscribedActions;
				if (!_subscribers.TryGetValue(what, out subscribedActions))
				{
					return;
				}
				actions = subscribedActions.ToArray();
			}
			foreach (Action<string> action in actions)
			{
				try
				{
					action(parameter);
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
				}
			}
		}
	}
}
