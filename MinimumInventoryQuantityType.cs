using System;

[System.Serializable]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.ComponentModel.DesignerCategory("code")]
[System.Xml.Serialization.XmlRoot("MinimumInventoryQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
[System.Diagnostics.DebuggerStepThrough]
public class MinimumInventoryQuantityType : QuantityType1
{
    public MinimumInventoryQuantityType() { }
}
