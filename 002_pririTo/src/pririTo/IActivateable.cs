/*
 * Contract for objects that can be switched on and off.
 */
namespace pririTo {
	public interface IActivateable {
		void Activate();
		void Deactivate();
	}
}
