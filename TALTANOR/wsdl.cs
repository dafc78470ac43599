#pragma warning disable 1591

using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="DiagnosticsLicenseSoap", Namespace="http://buy.vendor.example/")]
public class DiagnosticsLicense : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback GetLicenseOperationCompleted;
    
    private System.Threading.SendOrPostCallback EnableLicenseOperationCompleted;
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DiagnosticsLicense() {
        this.Url = TALTANOR.Properties.Settings.Default.DiagnosticsLicenseUrl;
    }
    
    /// <remarks/>
    public event GetLicenseCompletedEventHandler GetLicenseCompleted;
    
    /// <remarks/>
    public event EnableLicenseCompletedEventHandler EnableLicenseCompleted;
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://buy.vendor.example/GetLicense", RequestNamespace="http://buy.vendor.example/", ResponseNamespace="http://buy.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
    public byte[] GetLicense([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] deviceSerial, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] oldLicense, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] defaultLicense, string code, string clientID, string appType, string updateReason) {
        object[] results = this.Invoke("GetLicense", new object[] {
                    deviceSerial,
                    oldLicense,
                    defaultLicense,
                    code,
                    clientID,
                    appType,
                    updateReason});
        return ((byte[])(results[0]));
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public System.IAsyncResult BeginGetLicense(byte[] deviceSerial, byte[] oldLicense, byte[] defaultLicense, string code, string clientID, string appType, string updateReason, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetLicense", new object[] {
                    deviceSerial,
                    oldLicense,
                    defaultLicense,
                    code,
                    clientID,
                    appType,
                    updateReason}, callback, asyncState);
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public byte[] EndGetLicense(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((byte[])(results[0]));
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetLicenseAsync(byte[] deviceSerial, byte[] oldLicense, byte[] defaultLicense, string code, string clientID, string appType, string updateReason) {
        this.GetLicenseAsync(deviceSerial, oldLicense, defaultLicense, code, clientID, appType, updateReason, null);
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetLicenseAsync(byte[] deviceSerial, byte[] oldLicense, byte[] defaultLicense, string code, string clientID, string appType, string updateReason, object userState) {
        if ((this.GetLicenseOperationCompleted == null)) {
            this.GetLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseOperationCompleted);
        }
        this.InvokeAsync("GetLicense", new object[] {
                    deviceSerial,
                    oldLicense,
                    defaultLicense,
                    code,
                    clientID,
                    appType,
                    updateReason}, this.GetLicenseOperationCompleted, userState);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetLicenseOperationCompleted(object arg) {
        if ((this.GetLicenseCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetLicenseCompleted(this, new GetLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://buy.vendor.example/EnableLicense", RequestNamespace="http://buy.vendor.example/", ResponseNamespace="http://buy.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
    public byte[] EnableLicense([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] deviceSerial, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] oldLicense, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] defaultLicense, string code, string clientID, string appType, string updateReason) {
        object[] results = this.Invoke("EnableLicense", new object[] {
                    deviceSerial,
                    oldLicense,
                    defaultLicense,
                    code,
                    clientID,
                    appType,
                    updateReason});
        return ((byte[])(results[0]));
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public System.IAsyncResult BeginEnableLicense(byte[] deviceSerial, byte[] oldLicense, byte[] defaultLicense, string code, string clientID, string appType, string updateReason, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("EnableLicense", new object[] {
                    deviceSerial,
                    oldLicense,
                    defaultLicense,
                    code,
                    clientID,
                    appType,
                    updateReason}, callback, asyncState);
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public byte[] EndEnableLicense(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((byte[])(results[0]));
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void EnableLicenseAsync(byte[] deviceSerial, byte[] oldLicense, byte[] defaultLicense, string code, string clientID, string appType, string updateReason) {
        this.EnableLicenseAsync(deviceSerial, oldLicense, defaultLicense, code, clientID, appType, updateReason, null);
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void EnableLicenseAsync(byte[] deviceSerial, byte[] oldLicense, byte[] defaultLicense, string code, string clientID, string appType, string updateReason, object userState) {
        if ((this.EnableLicenseOperationCompleted == null)) {
            this.EnableLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnableLicenseOperationCompleted);
        }
        this.InvokeAsync("EnableLicense", new object[] {
                    deviceSerial,
                    oldLicense,
                    defaultLicense,
                    code,
                    clientID,
                    appType,
                    updateReason}, this.EnableLicenseOperationCompleted, userState);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnEnableLicenseOperationCompleted(object arg) {
        if ((this.EnableLicenseCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.EnableLicenseCompleted(this, new EnableLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal GetLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public byte[] Result {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
            this.RaiseExceptionIfNecessary();
            return ((byte[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class EnableLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal EnableLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public byte[] Result {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
            this.RaiseExceptionIfNecessary();
            return ((byte[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void GetLicenseCompletedEventHandler(object sender, GetLicenseCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void EnableLicenseCompletedEventHandler(object sender, EnableLicenseCompletedEventArgs e);

#pragma warning restore 1591
