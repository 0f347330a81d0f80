/*
 * Converts objects to and from XML with XmlSerializer. Both Deserialize overloads read through one
 * shared reader configuration that refuses DTDs and resolves no external resources.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class PluginXmlUtil
{
    public static object Deserialize(System.Type type, string xml)
    {
        using (StringReader sr = new StringReader(xml))
        {
            XmlSerializer xmldes = new XmlSerializer(type);
            using (XmlReader reader = XmlReader.Create(sr, CreateReaderSettings()))
            {
                return xmldes.Deserialize(reader);
            }
        }
    }

    public static object Deserialize(System.Type type, System.IO.Stream stream)
    {
        XmlSerializer xmldes = new XmlSerializer(type);
        // CloseInput is false, so the caller's stream stays open after the reader is disposed; the
        // caller still owns it.
        using (XmlReader reader = XmlReader.Create(stream, CreateReaderSettings()))
        {
            return xmldes.Deserialize(reader);
        }
    }

    //禁止DTD和外部实体
    private static XmlReaderSettings CreateReaderSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        // With DtdProcessing.Prohibit, a document that contains a DOCTYPE throws an XmlException
        // instead of being parsed.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        // With no resolver, external references are never fetched.
        settings.XmlResolver = null;
        settings.CloseInput = false;
        return settings;
    }

    /// <summary>
    /// 序列化
    /// </summary>
    /// <returns>The serializer.</returns>
    /// <param name="type">Type.</param>
    /// <param name="obj">Object.</param>
    public static string Serializer(System.Type type, object obj)
    {
        MemoryStream Stream = new MemoryStream();
        XmlSerializer xml = new XmlSerializer(type);
        try
        {
            //序列化对象
            xml.Serialize(Stream, obj);
        }
        catch (System.InvalidOperationException)
        {
            // A bare throw rethrows the serializer error with its original stack trace.
            throw;
        }
        // Serialize leaves the position at the end, so it is rewound before the text is read back.
        Stream.Position = 0;
        StreamReader sr = new StreamReader(Stream);
        string str = sr.ReadToEnd();

        sr.Dispose();
        Stream.Dispose();

        return str;
    }
}
