/*
 * Static helpers that parse enum names, turn objects into XML or JSON text and back, and test
 * strings or sequences for being null or empty. Each serializer is built anew on every call, for T
 * or the value's runtime type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Serialization;

namespace TelbeRen.ValiFrame.Base
{
    public static class VFUtilities
    {
        /// <summary> The value of T named text (case as declared). </summary>
        public static T ParseEnum<T>(this string text) where T : struct
        {
            return (T)Enum.Parse(typeof(T), text);
        }

        /// <summary> False where text names no value of T (case as declared). </summary>
        public static bool TryParseEnum<T>(string text, out T value) where T : struct
        {
            // Enum.TryParse also accepts numeric text such as "7". IsDefined turns that down
            // unless 7 is a declared member, which ParseEnum does not check.
            return Enum.TryParse(text, out value) && Enum.IsDefined(typeof(T), value);
        }

        public static T XmlDeserializeFromString<T>(string text)
        {
            using (var reader = new StringReader(text))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static string XmlSerializeToString(object value)
        {
            using (var writer = new StringWriter())
            {
                // The serializer is built for the runtime type, so a derived object is written
                // with its own members. A null value throws here.
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static bool IsNullOrEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            // Any stops after the first element, so long or lazy sequences are not walked in full.
            return items == null || !items.Any();
        }

        /// <summary> The object as JSON, named as its data contract says. </summary>
        public static string JsonSerializeToString(object value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(value.GetType()).WriteObject(stream, value);
                // The serializer writes UTF-8, so decoding the buffer as UTF-8 gives the JSON text
                // back.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T JsonDeserializeFromString<T>(this string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
