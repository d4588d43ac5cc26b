/*
 * Contract for types that save their state as XML text and load it back.
 */
using System.Xml;

namespace FenteTro
{
    public interface IXMLExportImport
    {
        string ExportXML();
        void ImportXML(XmlTextReader reader);
    }
}
