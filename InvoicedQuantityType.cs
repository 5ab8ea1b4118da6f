using System;

[System.Serializable]
[System.ComponentModel.DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.Xml.Serialization.XmlRoot("InvoicedQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.Diagnostics.DebuggerStepThrough]
public class InvoicedQuantityType : QuantityType1
{
    public InvoicedQuantityType() { }
}
