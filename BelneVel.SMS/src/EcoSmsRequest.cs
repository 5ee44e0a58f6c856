using System;
using System.Diagnostics;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class smsSendRequestType
{

    private string smsField;

    /// <remarks/>
    public string sms
    {
        get
        {
            return this.smsField;
        }
        set
        {
            this.smsField = value;
        }
    }

    private bool? binField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? bin
    {
        get
        {
            return this.binField;
        }
        set
        {
            this.binField = value;
        }
    }

    private string[] mobileField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("mobile")]
    public string[] mobile
    {
        get
        {
            return this.mobileField;
        }
        set
        {
            this.mobileField = value;
        }
    }

    private contactType[] contactField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("contact")]
    public contactType[] contact
    {
        get
        {
            return this.contactField;
        }
        set
        {
            this.contactField = value;
        }
    }

    private string codeField;

    /// <remarks/>
    public string code
    {
        get
        {
            return this.codeField;
        }
        set
        {
            this.codeField = value;
        }
    }

    private string paysField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string pays
    {
        get
        {
            return this.paysField;
        }
        set
        {
            this.paysField = value;
        }
    }

    private string tpoaField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string tpoa
    {
        get
        {
            return this.tpoaField;
        }
        set
        {
            this.tpoaField = value;
        }
    }

    private string nomField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string nom
    {
        get
        {
            return this.nomField;
        }
        set
        {
            this.nomField = value;
        }
    }

    private DateTime? dateField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public DateTime? date
    {
        get
        {
            return this.dateField;
        }
        set
        {
            this.dateField = value;
        }
    }

    private int? typeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public int? type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class contactType
{

    private string mobileField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string mobile
    {
        get
        {
            return this.mobileField;
        }
        set
        {
            this.mobileField = value;
        }
    }

    private paramType[] paramField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("param", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
    public paramType[] param
    {
        get
        {
            return this.paramField;
        }
        set
        {
            this.paramField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class paramType
{

    private string nomField;

    private string valueField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string nom
    {
        get
        {
            return this.nomField;
        }
        set
        {
            this.nomField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value
    {
        get
        {
            return this.valueField;
        }
        set
        {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class mobilesCheckType
{

    private string checkField;

    private string prefixField;

    private string internationalField;

    private string valueField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string check
    {
        get
        {
            return this.checkField;
        }
        set
        {
            this.checkField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string prefix
    {
        get
        {
            return this.prefixField;
        }
        set
        {
            this.prefixField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string international
    {
        get
        {
            return this.internationalField;
        }
        set
        {
            this.internationalField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value
    {
        get
        {
            return this.valueField;
        }
        set
        {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class mobilesCheckRequestType
{

    private string[] mobileField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("mobile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string[] mobile
    {
        get
        {
            return this.mobileField;
        }
        set
        {
            this.mobileField = value;
        }
    }

    private string codeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string code
    {
        get
        {
            return this.codeField;
        }
        set
        {
            this.codeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class smsStatusQueueRequestType
{

    private int nField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int n
    {
        get
        {
            return this.nField;
        }
        set
        {
            this.nField = value;
        }
    }

    private string codeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string code
    {
        get
        {
            return this.codeField;
        }
        set
        {
            this.codeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class smsStatusRequestType
{

    private int[] sms_idField;

    private int[] mailing_idField;

    private string nomField;

    private int last_nField;

    private bool? stopField;

    private string codeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("sms_id")]
    public int[] sms_id
    {
        get
        {
            return this.sms_idField;
        }
        set
        {
            this.sms_idField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("mailing_id")]
    public int[] mailing_id
    {
        get
        {
            return this.mailing_idField;
        }
        set
        {
            this.mailing_idField = value;
        }
    }

    /// <remarks/>
    public string nom
    {
        get
        {
            return this.nomField;
        }
        set
        {
            this.nomField = value;
        }
    }

    /// <remarks/>
    public int last_n
    {
        get
        {
            return this.last_nField;
        }
        set
        {
            this.last_nField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
    public bool? stop
    {
        get
        {
            return this.stopField;
        }
        set
        {
            this.stopField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string code
    {
        get
        {
            return this.codeField;
        }
        set
        {
            this.codeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class smsMultiple
{

    private string[] smsField;

    private bool?[] binField;

    private string[] mobileField;

    private contactType[] contactField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("sms")]
    public string[] sms
    {
        get
        {
            return this.smsField;
        }
        set
        {
            this.smsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("bin", IsNullable = true)]
    public bool?[] bin
    {
        get
        {
            return this.binField;
        }
        set
        {
            this.binField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("mobile")]
    public string[] mobile
    {
        get
        {
            return this.mobileField;
        }
        set
        {
            this.mobileField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("contact")]
    public contactType[] contact
    {
        get
        {
            return this.contactField;
        }
        set
        {
            this.contactField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ecosms.fr")]
public class smsSendMultipleRequestType
{

    private smsMultiple[] smsMultipleField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("smsMultiple", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public smsMultiple[] smsMultiple
    {
        get
        {
            return this.smsMultipleField;
        }
        set
        {
            this.smsMultipleField = value;
        }
    }

    private string codeField;

    /// <remarks/>
    public string code
    {
        get
        {
            return this.codeField;
        }
        set
        {
            this.codeField = value;
        }
    }

    private string paysField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string pays
    {
        get
        {
            return this.paysField;
        }
        set
        {
            this.paysField = value;
        }
    }

    private string tpoaField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string tpoa
    {
        get
        {
            return this.tpoaField;
        }
        set
        {
            this.tpoaField = value;
        }
    }

    private string nomField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string nom
    {
        get
        {
            return this.nomField;
        }
        set
        {
            this.nomField = value;
        }
    }

    private DateTime? dateField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public DateTime? date
    {
        get
        {
            return this.dateField;
        }
        set
        {
            this.dateField = value;
        }
    }

    private int? typeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public int? type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }
}
