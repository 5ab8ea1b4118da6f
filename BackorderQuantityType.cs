using System;

[System.Serializable]
[System.Diagnostics.DebuggerStepThrough]
[System.Xml.Serialization.XmlRoot("BackorderQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.ComponentModel.DesignerCategory("code")]
public class BackorderQuantityType : QuantityType1
{
    public BackorderQuantityType() { }
}
