/*
 * Wraps the MvvmLight default messenger so callers publish and subscribe by a name set beforehand
 * through the write-only Name property. The non-generic class sends the name string itself as the
 * message. The generic class wraps a T payload in NotificationMessage<T> and can narrow the token
 * by appending a guid. Every public call catches and logs exceptions through CLogger, so a failed
 * send or registration never reaches the caller. Unreceive only matches when it gets the same
 * name, guid and action that were registered.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using TWS_Logger;

namespace ZenvoTec.Messenger
{
    public class CMessenger
    {
        private string _name;
		public string Name
		{ set
			{
				_name = value;
			}
		}
        /// <summary>
        /// Passed as keepTargetAlive on registration; when true, the messenger keeps a strong
        /// reference to the action's target, so the recipient stays alive until Unreceive.
        /// </summary>
        bool _keepAlive = true;
		public bool KeepAlive
		{
            set
			{
                _keepAlive = value;
			}
		}

        public void Send()
        {
            try
            {
                // The name is both the string payload and the token, so only receivers registered
                // under that same name get it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_name, _name);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        public void Send(string token)
        {
            try
            {
                // The payload is still the name, but it is delivered under the given token; a
                // Receive from this class hears it only when the token equals the name.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_name, token);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        public void Send(System.Type myPage)
        {
            try
            {
                // The token here is a Type object, so a registration made by Receive under the
                // string name never matches it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_name, myPage);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        public void Receive(object recipient, Action<string> action)
        {
            try
            {
                // A null recipient throws here; the catch logs it and nothing is registered.
                CLogger.Debug("Receive messenger for '" + recipient.GetType().Name + "' (Token:" + _name + ")");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register(recipient, _name, action, keepTargetAlive : _keepAlive);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        public void Unreceive(object recipient, Action<string> action)
        {
            try
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(recipient, _name, action);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }

    public class CMessenger<T>
    {
        private string _name;
        public string Name
        {
            set
            {
                _name = value;
            }
        }
        bool _keepAlive = true;
        public bool KeepAlive
        {
            set
            {
                _keepAlive = value;
            }
        }
        /// <summary>
        /// Sends default(T) with no guid, so the token is the bare name.
        /// </summary>
        public void Send()
        {
            Send(default(T), null);
        }
        public void Send(T parameter)
        {
            Send(parameter, null);
        }
        public void Send(T parameter, string guid)
        {
            try
            {
                // The guid also travels as the notification text of the message.
                NotificationMessage<T> notifyParam = new NotificationMessage<T>(parameter, guid);

                send(notifyParam, guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void send(NotificationMessage<T> parameter, string guid)
        {
            try
            {
                string name = _name;

                // Example: name "Call" with guid "42" gives the token "Call42"; a null, empty or
                // whitespace guid leaves "Call".
                if(!String.IsNullOrWhiteSpace(guid))
                {
                    name += guid;
                }

                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(parameter, name);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void Receive(object recipient, Action<NotificationMessage<T>> action)
        {
            try
            {
                // Registers under the bare name, so sends that carried a guid do not reach this
                // action.
                Receive(recipient, null, action);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void Receive(object recipient, string guid, Action<NotificationMessage<T>> action)
        {
            receive(recipient, guid, action, _keepAlive);
        }

        private void receive(object recipient, string guid, Action<NotificationMessage<T>> action, bool keepAlive)
        {
            try
            {
                string name = _name;

                if (!String.IsNullOrWhiteSpace(guid))
                {
                    name += guid;
                }

                CLogger.Debug("Receive messenger for '" + recipient.GetType().Name + "' (Token:" + name + "/" + typeof(T).Name + ")");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register(recipient, name, action, keepTargetAlive: keepAlive);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        public void Unreceive(object recipient, Action<NotificationMessage<T>> action)
        {
            Unreceive(recipient, null, action);
        }
        public void Unreceive(object recipient, string guid, Action<NotificationMessage<T>> action)
        {
            try
            {
                string name = _name;

                if (!String.IsNullOrWhiteSpace(guid))
                {
                    name += guid;
                }

                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(recipient, name, action);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
