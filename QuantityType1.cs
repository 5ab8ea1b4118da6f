using System;

[System.Serializable]
[System.ComponentModel.DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.Xml.Serialization.XmlType("QuantityType", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:UnqualifiedDataTypes-2")]
[System.Diagnostics.DebuggerStepThrough]
public class QuantityType1
{
    private string unitCodeField;

    private decimal valueField;

    [System.Xml.Serialization.XmlAttribute(DataType = "normalizedString")]
    public string unitCode
    {
        get { return this.unitCodeField; }
        set { this.unitCodeField = value; }
    }

    [System.Xml.Serialization.XmlText]
    public decimal Value
    {
        get { return this.valueField; }
        set { this.valueField = value; }
    }
}
