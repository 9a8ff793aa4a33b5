/*
 * Converts objects of any type to and from XML with XmlSerializer. Save can write to a file, which
 * is created or truncated, to a stream, to a byte array or to a string decoded with a given
 * encoding. Every Save overload feeds into the stream version. Load and LoadReadOnly read a file
 * back into T.
 */
namespace IcToolbox.Utilities
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;

    public static class Serializer
    {
        public static void Save<T>(T o, String fileName)
        {
            using (Stream stream = File.Open(fileName, FileMode.Create))
            {
                Save<T>(o, stream);
            }
        }
        public static void Save<T>(T o, Stream stream)
        {
            XmlSerializer serializer = GetSerializer<T>();
            serializer.Serialize(stream, o);
        }
        public static byte[] Save<T>(T o)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Save<T>(o, ms);
                // ToArray copies the written bytes after serialization has finished and before the
                // stream is disposed.
                return ms.ToArray();
            }
        }
        public static String Save<T>(T o, Encoding encoding)
        {
            // The serializer writes UTF-8, so the bytes are converted to the given encoding before
            // they are decoded with it.
            return encoding.GetString(Encoding.Convert(Encoding.UTF8, encoding, Save<T>(o)));
        }
        public static T Load<T>(String file)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            // The file is opened for reading only, and FileMode.Open throws if the file does not
            // exist.
            using (Stream stream = File.Open(file, FileMode.Open, FileAccess.Read))
            {
                return (T)deserializer.Deserialize(stream);
            }
        }
        private static XmlSerializer GetSerializer<T>()
        {
            return new XmlSerializer(typeof(T));
        }
        public static T LoadReadOnly<T>(String file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The StreamReader picks up the file's encoding from its byte order mark.
            using (StreamReader sr = new StreamReader(file))
            {
                return (T)serializer.Deserialize(sr);
            }
        }
    }
}
