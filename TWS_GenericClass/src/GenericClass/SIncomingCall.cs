/*
 * Value type grouping an incoming call's log id, connection id, device, users and states; being a
 * struct, each assignment copies every field.
 */
namespace Telvirex.TWS.GenericClass
{
  public struct SIncomingCall
  {
    public bool m_bInsert;
    public long m_CallLogId;
    public int m_InOut;
    public int m_State;
    public int m_State2;
    public string m_ConnId;
    public string m_Device;
    public string m_User;
    public string m_User2;
    public string m_UserName;
  }
}
