// Stand-in for MvvmCross.Core.ViewModels.IMvxTextSerializer / IMvxNavigationSerializer: JSON text of navigation requests
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxTextSerializer
    {
        T DeserializeObject<T>(string inputText);
        string SerializeObject(object toSerialise);
    }

    public interface IMvxNavigationSerializer
    {
        IMvxTextSerializer Serializer { get; }
    }

    public class MvxNavigationSerializer : IMvxNavigationSerializer
    {
        public MvxNavigationSerializer(IMvxTextSerializer serializer)
        {
            Serializer = serializer;
        }

        public IMvxTextSerializer Serializer { get; }
    }

    // Types (e.g. MvxViewModelRequest.ViewModelType) are written as assembly-qualified names.
    public class MvxJsonTextSerializer : IMvxTextSerializer
    {
        /// <summary>
        /// Default System.Text.Json options match property names case-sensitively when reading and
        /// ignore public fields; the Json.NET serializer of MvvmCross's Json plugin does neither.
        /// </summary>
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Converters = { new TypeConverter() } };

        public T DeserializeObject<T>(string inputText) => JsonSerializer.Deserialize<T>(inputText, Options);

        public string SerializeObject(object toSerialise) => JsonSerializer.Serialize(toSerialise, toSerialise?.GetType() ?? typeof(object), Options);

        class TypeConverter : JsonConverter<Type>
        {
            public override Type Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
                => reader.GetString() is string name ? Type.GetType(name, true) : null;

            public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options)
                => writer.WriteStringValue(value.AssemblyQualifiedName);
        }
    }
}
