/*
 * Generic contract that converts a T to a JSON string and back.
 */
namespace Seltalio.Common.JsonUtil {

	public interface IJsonConverter<T> {
		string SerializeObject(T value);
		T DeserializeObject(string value);
	}

}
