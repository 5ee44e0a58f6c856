/*
 * Carries an action-call kind with a connection object, a number and user state.
 */
namespace ZenvoTec
{
    public class CActionCallParameter
    {
        public ZenvoTec.Enums.EActionCall ActionCall { get; set; }

        public object GenericConnection { get; set; }

        public string Number { get; set; }

        public object UserState { get; set; }
    }
}
