using UnityEngine;

namespace NodeCanvas
{

	/// A generic status enum. Use Error to catch... errors
    public enum Status {Failure = 0, Success = 1, Running = 2, Resting = 3, Error = 4}
}
