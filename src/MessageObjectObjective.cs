/*
 * Sends the named message to the receiver if one is set, ignoring a missing handler, and completes
 * at once.
 */
using UnityEngine;

public class MessageObjectObjective : Objective {

    public GameObject MessageReciever;
    public string Message;

    public override bool IsObjectiveComplete() {
        if (MessageReciever != null) {
            MessageReciever.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
        }

        return true;
    }

}
