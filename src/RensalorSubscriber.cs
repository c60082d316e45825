/*
 * Stores the value carried by each PerformanceMessage in Lol.
 */
using UnityEngine;

public class RensalorSubscriber : MonoBehaviourEx, IHandle<PerformanceMessage> {
	public float Lol;
	
	public void Handle(PerformanceMessage message){
		Lol = message.Lolol;
	}
}
