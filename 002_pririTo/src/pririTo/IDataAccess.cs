/*
 * An empty marker interface in pririTo; it declares no members.
 */
namespace pririTo {
	public interface IDataAccess {
	}
}
