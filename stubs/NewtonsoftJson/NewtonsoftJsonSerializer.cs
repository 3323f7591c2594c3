// Stand-in for the RestSharp.Serializers.NewtonsoftJson package, whose served version (108.0.3) is
// made for RestSharp 108. It gives the UseNewtonsoftJson extension of RestSharp 111 and later and
// hands all the work to Newtonsoft.Json.
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

namespace RestSharp.Serializers.NewtonsoftJson
{
    public class JsonNetSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public ContentType ContentType { get; set; } = ContentType.Json;

        public string Serialize(object obj) => obj == null ? null : JsonConvert.SerializeObject(obj);

        public string Serialize(Parameter bodyParameter) => Serialize(bodyParameter.Value);

        public T Deserialize<T>(RestResponse response) =>
            string.IsNullOrEmpty(response.Content) ? default : JsonConvert.DeserializeObject<T>(response.Content);

        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        public string[] AcceptedContentTypes => ContentType.JsonAccept;

        public SupportsContentType SupportsContentType => contentType => contentType.Value.Contains("json");

        public DataFormat DataFormat => DataFormat.Json;
    }

    public static class SerializerConfigExtensions
    {
        public static SerializerConfig UseNewtonsoftJson(this SerializerConfig config) =>
            config.UseSerializer(() => new JsonNetSerializer());
    }
}
