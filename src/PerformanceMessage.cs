/*
 * Message payload holding a single float value in Lolol.
 */
using UnityEngine;

public class PerformanceMessage {
	public PerformanceMessage(float lolol){
		Lolol = lolol;
	}
	
	public float Lolol{get;set;}
}
