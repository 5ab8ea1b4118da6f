using System;

[System.Serializable]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.ComponentModel.DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.Xml.Serialization.XmlRoot("MinimumOrderQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
public class MinimumOrderQuantityType : QuantityType1
{
    public MinimumOrderQuantityType() { }
}
