/*
 * Wraps a nested Functions class for static angle helpers inside a MonoBehaviour.
 */
using UnityEngine;

public class sc_utils : MonoBehaviour {
	public sc_utils(){
	}
	
	public class Functions {
		public Functions(){
		}
		
		public static float Angle180Single(float angle){
			float result = 0;
			
			return result;
		}
	}
}
