using System;

[System.Serializable]
[System.Xml.Serialization.XmlRoot("EmployeeQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
[System.Diagnostics.DebuggerStepThrough]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.ComponentModel.DesignerCategory("code")]
public class EmployeeQuantityType : QuantityType1
{
    public EmployeeQuantityType() { }
}
