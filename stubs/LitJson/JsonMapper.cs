// Stand-in for LitJson's JsonMapper (bundled in the TaltaNex SDK as TaltaNex.Util), over Newtonsoft.Json.
using Newtonsoft.Json;

namespace TaltaNex.Util
{
	public class JsonMapper
	{
		public static T ToObject<T> (string json)
		{
			return JsonConvert.DeserializeObject<T> (json);
		}

		public static string ToJson (object obj)
		{
			return JsonConvert.SerializeObject (obj);
		}
	}
}
