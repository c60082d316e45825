/*
 * Destroys its object on KillMessage and prints a greeting with the reason on ExampleMessage.
 */
using UnityEngine;

public class ExtraListener : MonoBehaviourEx, IHandle<KillMessage>, IHandle<ExampleMessage> {
	public void Handle(KillMessage message){
		Destroy(gameObject);
	}

	public void Handle(ExampleMessage message){
		print("Hello from extra listener!\n" + message.CrazyReason);
	}

}
