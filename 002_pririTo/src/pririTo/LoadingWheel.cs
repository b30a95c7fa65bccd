/*
 * Static Show and Hide hooks for a loading indicator; both bodies are empty.
 */
using pririTo;
using UnityEngine;

namespace pririTo {
	public class LoadingWheel {

		public static void Show(){	
				
		}

		public static void Hide(){
			
		}    
	}
}
