/*
 * Registry of IGenericMonitor instances under domain strings: Add stores one and getControl
 * fetches one by domain. The remaining members expose shutdown, syslog and PDU tracing, and state
 * queries.
 */
using System.ServiceModel;
using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
  [ServiceContract]
  public interface IGenericMonitors
  {
    [OperationContract]
    IGenericMonitor getControl(string szDomain);
    [OperationContract]
    void Shutdown();
    [OperationContract]
    void SaveMonitoredDevice();
    [OperationContract]
    void Add(string szDomain,IGenericMonitor vti);
    [OperationContract]
    void StartSysLog(string Ip);
    [OperationContract]
    void StopSysLog();
    [OperationContract]
    void StartPduTrace(string device);
    [OperationContract]
    void StopPduTrace();
    [OperationContract]
    void StartRawPduTrace();
    [OperationContract]
    void StopRawPduTrace();
    /// <summary>
    /// ContainsKey is the only member here without OperationContract, so WCF clients cannot call
    /// it.
    /// </summary>
    bool ContainsKey(string szDomain);
    [OperationContract]
    CGenericConnection GetActiveConnection(string szDevice);

    [OperationContract]
    CProviderInfos[] GetProvidersState();

    [OperationContract]
    CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber);
  }
}
