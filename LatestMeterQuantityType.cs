using System;

[System.Serializable]
[System.Xml.Serialization.XmlRoot("LatestMeterQuantity", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2", IsNullable = false)]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.7.3081.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.Xml.Serialization.XmlType(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
[System.ComponentModel.DesignerCategory("code")]
public class LatestMeterQuantityType : QuantityType1
{
    public LatestMeterQuantityType() { }
}
