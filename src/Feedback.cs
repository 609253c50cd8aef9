/*
 * Email schedules Send 0.2 seconds later and ignores further calls until Send has opened the
 * native Android email composer and cleared bSending.
 */
using UnityEngine;

public class Feedback : MonoBehaviour {
	private bool bSending = false;
	
	void Email() {
		if(bSending == false) {
			bSending = true;
			Invoke("Send", 0.2f);
			
		}
	}
	
	void Send() {
		//Native Email
		EtceteraAndroid.showEmailComposer("support@feedback.example", "Feedback for Kick The Dummy",
			"Enter Message Here:\n\n\n\n\n----------------------------------------------------------------------\nFor a reply for tech support, delete the following text:  D3L3T3M3", false);
		
		bSending = false;
	}
}
