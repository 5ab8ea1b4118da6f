using System;

[System.Serializable]
[System.Xml.Serialization.XmlRoot("MaximumBackorderQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
public class MaximumBackorderQuantityType : QuantityType1
{
    public MaximumBackorderQuantityType() { }
}
