/*
 * Tests of XmlSerializer output for the classes derived from QuantityType1. write serializes one
 * with the UBL common basic components namespace as its default and no XML declaration. The tests
 * check the root element, the unitCode attribute and the text value, a round trip, and that each
 * of the twelve subclasses writes its own root element.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

public class QuantityTypeTests
{
    const string Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";

    static string write(QuantityType1 quantity)
    {
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        // The empty prefix makes Cbc the default namespace, so no prefix appears on the element.
        ns.Add("", Cbc);
        StringWriter text = new StringWriter();
        using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            new XmlSerializer(quantity.GetType()).Serialize(writer, quantity, ns);
        return text.ToString();
    }

    [Fact]
    public void A_quantity_is_written_as_its_element_and_read_back()
    {
        string xml = write(new InvoicedQuantityType { unitCode = "PCE", Value = 3 });
        Assert.Equal("<InvoicedQuantity unitCode=\"PCE\" xmlns=\"" + Cbc + "\">3</InvoicedQuantity>", xml);
        InvoicedQuantityType read = (InvoicedQuantityType)new XmlSerializer(typeof(InvoicedQuantityType)).Deserialize(new StringReader(xml));
        Assert.Equal("PCE", read.unitCode);
        Assert.Equal(3m, read.Value);
    }

    [Fact]
    public void Each_of_the_twelve_types_writes_its_own_root_element()
    {
        Type[] types = typeof(QuantityType1).Assembly.GetTypes().Where(t => t.BaseType == typeof(QuantityType1)).ToArray();
        Assert.Equal(12, types.Length);
        foreach (Type type in types)
            Assert.StartsWith("<" + type.Name.Replace("Type", "") + " ", write((QuantityType1)Activator.CreateInstance(type)));
    }
}
