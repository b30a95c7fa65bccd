/*
 * Contract for a node that exposes a settable nested Graph.
 */
using UnityEngine;

namespace NodeCanvas{
	
	public interface INestedNode{
		Graph nestedGraph{get;set;}
	}
}
