/*
 * Contract for reading a value by an untyped id.
 */
namespace pririTo {
	public interface IDataSource {
		object GetData(object id);
	}
}
