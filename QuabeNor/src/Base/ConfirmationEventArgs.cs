/*
 * Event data for a confirmation: nullable result, response flag and caller-supplied state.
 */
using System;

namespace QuabeNor.Base
{
    public class ConfirmationEventArgs : EventArgs
    {
        public bool? IsOk { get; set; }
        public bool Response { get; set; }
        public object UserState { get; set; }
    }
}
