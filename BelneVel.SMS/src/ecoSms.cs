using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name = "ecoSmsSoapBinding", Namespace = "http://www.ecosms.fr")]
public class ecoSms : System.Web.Services.Protocols.SoapHttpClientProtocol
{

    private System.Threading.SendOrPostCallback smsSendOperationCompleted;

    private System.Threading.SendOrPostCallback smsSendMultipleOperationCompleted;

    private System.Threading.SendOrPostCallback smsStatusOperationCompleted;

    private System.Threading.SendOrPostCallback smsStatusQueueOperationCompleted;

    private System.Threading.SendOrPostCallback mobilesCheckOperationCompleted;

    /// <remarks/>
    public ecoSms()
    {
        this.Url = "http://www.ecosms.fr/api/v1/web/ecoSms.php";
    }

    /// <remarks/>
    public event smsSendCompletedEventHandler smsSendCompleted;

    /// <remarks/>
    public event smsSendMultipleCompletedEventHandler smsSendMultipleCompleted;

    /// <remarks/>
    public event smsStatusCompletedEventHandler smsStatusCompleted;

    /// <remarks/>
    public event smsStatusQueueCompletedEventHandler smsStatusQueueCompleted;

    /// <remarks/>
    public event mobilesCheckCompletedEventHandler mobilesCheckCompleted;

    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("ecoSmsService#smsSend", RequestNamespace = "http://www.ecosms.fr", ResponseNamespace = "http://www.ecosms.fr", Use = System.Web.Services.Description.SoapBindingUse.Literal)]
    [return: System.Xml.Serialization.XmlElementAttribute("smsStatusResponse")]
    public smsStatusResponseType smsSend(smsSendRequestType smsSendRequest)
    {
        object[] results = this.Invoke("smsSend", new object[] {
                    smsSendRequest});
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public System.IAsyncResult BeginsmsSend(smsSendRequestType smsSendRequest, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("smsSend", new object[] {
                    smsSendRequest}, callback, asyncState);
    }

    /// <remarks/>
    public smsStatusResponseType EndsmsSend(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public void smsSendAsync(smsSendRequestType smsSendRequest)
    {
        this.smsSendAsync(smsSendRequest, null);
    }

    /// <remarks/>
    public void smsSendAsync(smsSendRequestType smsSendRequest, object userState)
    {
        if ((this.smsSendOperationCompleted == null))
        {
            this.smsSendOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsmsSendOperationCompleted);
        }
        this.InvokeAsync("smsSend", new object[] {
                    smsSendRequest}, this.smsSendOperationCompleted, userState);
    }

    private void OnsmsSendOperationCompleted(object arg)
    {
        if ((this.smsSendCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.smsSendCompleted(this, new smsSendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("ecoSmsService#smsSendMultiple", RequestNamespace = "http://www.ecosms.fr", ResponseNamespace = "http://www.ecosms.fr", Use = System.Web.Services.Description.SoapBindingUse.Literal)]
    [return: System.Xml.Serialization.XmlElementAttribute("smsStatusResponse")]
    public smsStatusResponseType smsSendMultiple(smsSendMultipleRequestType smsSendMultipleRequest)
    {
        object[] results = this.Invoke("smsSendMultiple", new object[] {
                    smsSendMultipleRequest});
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public System.IAsyncResult BeginsmsSendMultiple(smsSendMultipleRequestType smsSendMultipleRequest, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("smsSendMultiple", new object[] {
                    smsSendMultipleRequest}, callback, asyncState);
    }

    /// <remarks/>
    public smsStatusResponseType EndsmsSendMultiple(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public void smsSendMultipleAsync(smsSendMultipleRequestType smsSendMultipleRequest)
    {
        this.smsSendMultipleAsync(smsSendMultipleRequest, null);
    }

    /// <remarks/>
    public void smsSendMultipleAsync(smsSendMultipleRequestType smsSendMultipleRequest, object userState)
    {
        if ((this.smsSendMultipleOperationCompleted == null))
        {
            this.smsSendMultipleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsmsSendMultipleOperationCompleted);
        }
        this.InvokeAsync("smsSendMultiple", new object[] {
                    smsSendMultipleRequest}, this.smsSendMultipleOperationCompleted, userState);
    }

    private void OnsmsSendMultipleOperationCompleted(object arg)
    {
        if ((this.smsSendMultipleCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.smsSendMultipleCompleted(this, new smsSendMultipleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("ecoSmsService#smsStatus", RequestNamespace = "http://www.ecosms.fr", ResponseNamespace = "http://www.ecosms.fr", Use = System.Web.Services.Description.SoapBindingUse.Literal)]
    [return: System.Xml.Serialization.XmlElementAttribute("smsStatusResponse")]
    public smsStatusResponseType smsStatus(smsStatusRequestType smsStatusRequest)
    {
        object[] results = this.Invoke("smsStatus", new object[] {
                    smsStatusRequest});
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public System.IAsyncResult BeginsmsStatus(smsStatusRequestType smsStatusRequest, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("smsStatus", new object[] {
                    smsStatusRequest}, callback, asyncState);
    }

    /// <remarks/>
    public smsStatusResponseType EndsmsStatus(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public void smsStatusAsync(smsStatusRequestType smsStatusRequest)
    {
        this.smsStatusAsync(smsStatusRequest, null);
    }

    /// <remarks/>
    public void smsStatusAsync(smsStatusRequestType smsStatusRequest, object userState)
    {
        if ((this.smsStatusOperationCompleted == null))
        {
            this.smsStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsmsStatusOperationCompleted);
        }
        this.InvokeAsync("smsStatus", new object[] {
                    smsStatusRequest}, this.smsStatusOperationCompleted, userState);
    }

    private void OnsmsStatusOperationCompleted(object arg)
    {
        if ((this.smsStatusCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.smsStatusCompleted(this, new smsStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("ecoSmsService#smsStatusQueue", RequestNamespace = "http://www.ecosms.fr", ResponseNamespace = "http://www.ecosms.fr", Use = System.Web.Services.Description.SoapBindingUse.Literal)]
    [return: System.Xml.Serialization.XmlElementAttribute("smsStatusResponse")]
    public smsStatusResponseType smsStatusQueue(smsStatusQueueRequestType smsStatusQueueRequest)
    {
        object[] results = this.Invoke("smsStatusQueue", new object[] {
                    smsStatusQueueRequest});
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public System.IAsyncResult BeginsmsStatusQueue(smsStatusQueueRequestType smsStatusQueueRequest, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("smsStatusQueue", new object[] {
                    smsStatusQueueRequest}, callback, asyncState);
    }

    /// <remarks/>
    public smsStatusResponseType EndsmsStatusQueue(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((smsStatusResponseType)(results[0]));
    }

    /// <remarks/>
    public void smsStatusQueueAsync(smsStatusQueueRequestType smsStatusQueueRequest)
    {
        this.smsStatusQueueAsync(smsStatusQueueRequest, null);
    }

    /// <remarks/>
    public void smsStatusQueueAsync(smsStatusQueueRequestType smsStatusQueueRequest, object userState)
    {
        if ((this.smsStatusQueueOperationCompleted == null))
        {
            this.smsStatusQueueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsmsStatusQueueOperationCompleted);
        }
        this.InvokeAsync("smsStatusQueue", new object[] {
                    smsStatusQueueRequest}, this.smsStatusQueueOperationCompleted, userState);
    }

    private void OnsmsStatusQueueOperationCompleted(object arg)
    {
        if ((this.smsStatusQueueCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.smsStatusQueueCompleted(this, new smsStatusQueueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("ecoSmsService#mobilesCheck", RequestNamespace = "http://www.ecosms.fr", ResponseNamespace = "http://www.ecosms.fr", Use = System.Web.Services.Description.SoapBindingUse.Literal)]
    [return: System.Xml.Serialization.XmlArrayAttribute("mobilesCheckResponse")]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("mobile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public mobilesCheckType[] mobilesCheck(mobilesCheckRequestType mobilesCheckRequest)
    {
        object[] results = this.Invoke("mobilesCheck", new object[] {
                    mobilesCheckRequest});
        return ((mobilesCheckType[])(results[0]));
    }

    /// <remarks/>
    public System.IAsyncResult BeginmobilesCheck(mobilesCheckRequestType mobilesCheckRequest, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("mobilesCheck", new object[] {
                    mobilesCheckRequest}, callback, asyncState);
    }

    /// <remarks/>
    public mobilesCheckType[] EndmobilesCheck(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((mobilesCheckType[])(results[0]));
    }

    /// <remarks/>
    public void mobilesCheckAsync(mobilesCheckRequestType mobilesCheckRequest)
    {
        this.mobilesCheckAsync(mobilesCheckRequest, null);
    }

    /// <remarks/>
    public void mobilesCheckAsync(mobilesCheckRequestType mobilesCheckRequest, object userState)
    {
        if ((this.mobilesCheckOperationCompleted == null))
        {
            this.mobilesCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmobilesCheckOperationCompleted);
        }
        this.InvokeAsync("mobilesCheck", new object[] {
                    mobilesCheckRequest}, this.mobilesCheckOperationCompleted, userState);
    }

    private void OnmobilesCheckOperationCompleted(object arg)
    {
        if ((this.mobilesCheckCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.mobilesCheckCompleted(this, new mobilesCheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <remarks/>
    public new void CancelAsync(object userState)
    {
        base.CancelAsync(userState);
    }
}
