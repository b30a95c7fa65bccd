/*
 * Contract for writing an untyped value under an untyped id.
 */
namespace pririTo {
	public interface IDataTarget {
		void SetData(object id, object value);
	}
}
